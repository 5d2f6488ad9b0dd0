/*
 * Two-member enumeration distinguishing a response check from a notification check.
 */
namespace App.Crypto
{
    internal enum CheckKind
    {
        CheckResponse,
        CheckNotify,
    }
}
