/*
 * Keeps INurseRecordListener subscribers and loads a PatientDataForGan record; its LoadData has
 * the same parameter as the listener's, so it can pass the record on as is.
 */
using cspCalculateStructure;

namespace lanviNix
{
    public interface INurseRecordLink
    {
        void AddListener(INurseRecordListener listener);
        void RemoveListener(INurseRecordListener listener);
        void LoadData(clsCalculateStructure.PatientDataForGan pData);
    }
}
