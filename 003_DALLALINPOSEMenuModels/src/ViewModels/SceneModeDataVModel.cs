/*
 * Plain data holder: a text, an integer status and a count.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class SceneModeDataVModel
    {
        public string SceneText { get; set; }     
        public int Status{get;set;}
        public int Count { get; set; }      
    }
}
