// Stand-in for the licence service behind LicenseManager.Validate(). It is not rebuilt: it always
// answers "not licensed", so the licence check stays in force.
public static class LicenseManager
{
    public enum LicenseState
    {
        NotLicensed,
        Licensed,
        Extended,
        Expired
    }

    public sealed class Result
    {
        public readonly LicenseState State;

        public Result(LicenseState state)
        {
            State = state;
        }
    }

    public static Result Validate()
    {
        return new Result(LicenseState.NotLicensed);
    }
}
