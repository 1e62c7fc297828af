/*
 * Hands requests for the default page to MVC. It rewrites the path to the application root so
 * routing sees the root, lets an MvcHttpHandler process the request, then restores the original
 * path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace H.CoWebSite
{
    public class _Default : Page
    {
        public void Page_Load(object sender, EventArgs e)
        {
            string url = Request.Path;
            HttpContext.Current.RewritePath(Request.ApplicationPath, false);
            IHttpHandler httpHandler = new System.Web.Mvc.MvcHttpHandler();
            httpHandler.ProcessRequest(HttpContext.Current);
            HttpContext.Current.RewritePath(url, false);
        }
    }
}
