/*
 * A listener that receives a PatientDataForGan record through LoadData.
 */
using cspCalculateStructure;

namespace lanviNix
{
    public interface INurseRecordListener
    {
        void LoadData(clsCalculateStructure.PatientDataForGan pData);
    }
}
