/*
 * Requires an implementer to expose two settable title strings, TitleEn and TitleRu.
 */
namespace Forking.Helpers.Models.Interfaces
{
    public interface IMultiLangTitle
    {
        string TitleEn { get; set; }
        string TitleRu { get; set; }
    }
}
