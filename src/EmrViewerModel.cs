/*
 * A value type of four public string fields, each null until assigned; assignment copies the whole
 * struct.
 */
namespace lanviNix
{
    public struct EmrViewerModel
    {
        public string gubun;
        public string index;
        public string code; 
        public string name;
    }
}
