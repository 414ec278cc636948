/*
 * MVC view page base that sets the standard theme's Site.Master as the master page in PreInit,
 * before the base handler runs.
 */
using System.Web.Mvc;

namespace RenneDor.Ezsocio.Core.Web
{
    public abstract class BaseViewPage : ViewPage
    {
        protected override void OnPreInit(System.EventArgs e)
        {
            MasterPageFile = "~/Themes/Standard/Site.Master";
            base.OnPreInit(e);
        }
    }
}
