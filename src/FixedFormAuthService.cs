/*
 * Checks MMSE read permission for a user. A record with Auth "1" grants access. Otherwise the Read
 * flag must be "1". A missing record denies access.
 */
using cspRepositories.MySql;

namespace lanviNix;
public class FixedFormAuthService : IFixedFormAuthService
{
    private readonly IFixedFormAuthRepository _fixedFormAuthRepository;

    public FixedFormAuthService(IFixedFormAuthRepository fixedFormAuthRepository)
    {
        _fixedFormAuthRepository = fixedFormAuthRepository;
    }

    public bool HasMMSEReadAuth(string id)
    {
        FixedFormAuthModel auth = _fixedFormAuthRepository.GetAuth(id, "D1");
        if (auth?.Auth != "1")
        {
            return auth?.Read == "1";    
        }

        return true;
    }
}
