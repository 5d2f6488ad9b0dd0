/*
 * Names two compression formats; LZ4 is value zero, the default.
 */
namespace DALLALIN.RMS.Common;

public enum CompressedType
{
    LZ4,
    GZip,
}
