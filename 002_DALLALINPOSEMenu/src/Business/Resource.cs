/*
 * Inherits the Android-generated resource designer IDs into this business namespace.
 */
namespace DALLALIN.POS.EMenu.Business;

public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
}
