/*
 * Read-only outcome contract pairing a success flag with a message text.
 */
namespace DALLALIN.RMS.Common.Policy;

public interface IResult
{
    bool IsSuccess { get; }
    string Message { get; }
    
}
