// Stand-in for the hidden-string table ClzEnvLangResDir that IniFile reads (PLAN.md §3): no
// text is decoded; every field holds its own name.

internal static class ClzEnvLangResDir
{
    public const string Ark001 = nameof(Ark001);
    public const string Ark002 = nameof(Ark002);
    public const string Ark003 = nameof(Ark003);
    public const string Ark004 = nameof(Ark004);
    public const string Ark013 = nameof(Ark013);
    public const string Ark014 = nameof(Ark014);
    public const string Ark020 = nameof(Ark020);
    public const string Ark023 = nameof(Ark023);
    public const string Ark024 = nameof(Ark024);
    public const string Ark026 = nameof(Ark026);
    public const string Ark030 = nameof(Ark030);
    public const string Ark033 = nameof(Ark033);
    public const string Ark036 = nameof(Ark036);
    public const string Ark042 = nameof(Ark042);
    public const string Ark048 = nameof(Ark048);
    public const string Ark051 = nameof(Ark051);
    public const string Ark056 = nameof(Ark056);
    public const string Ark058 = nameof(Ark058);
    public const string Ark059 = nameof(Ark059);
    public const string Ark062 = nameof(Ark062);
    public const string Ark066 = nameof(Ark066);
    public const string Ark069 = nameof(Ark069);
    public const string Ark070 = nameof(Ark070);
    public const string Ark075 = nameof(Ark075);
    public const string Ark078 = nameof(Ark078);
    public const string Ark081 = nameof(Ark081);
    public const string Ark090 = nameof(Ark090);
    public const string Ark099 = nameof(Ark099);
    public const string Ark107 = nameof(Ark107);
    public const string Ark109 = nameof(Ark109);
    public const string Ark113 = nameof(Ark113);
    public const string Ark116 = nameof(Ark116);
    public const string Ark118 = nameof(Ark118);
    public const string Ark124 = nameof(Ark124);
    public const string Ark132 = nameof(Ark132);
}
