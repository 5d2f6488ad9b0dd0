/*
 * Wraps the login info together with an integer version type value.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class LoginDataVModel
    {
        public LoginInfoVModel LoginInfo { get; set; }

        public int EMenuVerType { get; set; }
    }
}
