/*
 * Wraps a call's status, state code and payload, and converts implicitly to the payload's text so
 * a result can be used directly as a string.
 */
namespace DALLALIN.POS.EMenu.Business.Apis
{
    public class ActionResult
    {
        public int status
        {
            get; set;
        }
        public object data
        {
            get; set;
        }
        public int statecode
        {
            get; set;
        }

        public string GetDataString()
        {
            // A missing payload yields an empty string rather than null.
            if(data == null)
            {
                return string.Empty;
            }
            return data.ToString();
        }

        public static implicit operator string(ActionResult result)
        {
            return result.GetDataString();
        }
    }
}
