/*
 * Pairs a repository that returns a FixedFormAuthModel per id and form code with a service for one
 * MMSE read-permission check by id.
 */
namespace lanviNix
{
    public interface IFixedFormAuthRepository
    {
        FixedFormAuthModel GetAuth(string id, string formCode);
    }

    public interface IFixedFormAuthService
    {
        bool HasMMSEReadAuth(string id);
    }
}
