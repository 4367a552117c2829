/*
 * I/O error kinds numbered from one: Unknown is 1, NotFound 2, up to SharingViolation at 5, so the
 * default value 0 names no member.
 */
namespace Comet.Common.Utilities.Exceptions;

public enum IOErrorCode
{
    Unknown = 1,
    NotFound,
    LongPath,
    NotACloudFile,
    SharingViolation
}
