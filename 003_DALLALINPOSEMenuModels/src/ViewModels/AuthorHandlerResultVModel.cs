/*
 * Holds a user name, a password, and a cancel flag that starts false.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class AuthorHandlerResultVModel
    {
        public string User { get; set; } = null;
        public string Pwd { get; set; } = null;

        public bool IsCancel { get; set; } = false;
    }

}
