/*
 * String constants for assembly metadata; as const values, they are copied into referencing
 * assemblies at build.
 */
namespace DALLALIN.RMS.Common;

public static class VersionInfos
{
    public const string AssemblyCompany = "示例软件有限公司";
    public const string AssemblyCopyright = "Copyright © vendor.example 2012-2025";
    public const string AssemblyVersion = "1.1";
    public const string SystemVersion = "1";
}
