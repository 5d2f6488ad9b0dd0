namespace DALLALIN.RMS.Common
{
	public class Resource : _Microsoft.Android.Resource.Designer.Resource
	{
	}
}
