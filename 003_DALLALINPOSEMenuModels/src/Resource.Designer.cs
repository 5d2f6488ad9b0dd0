namespace DALLALIN.POS.EMenu.Models
{
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
