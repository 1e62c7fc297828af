/*
 * Serves the site's top-level pages. Index sends unauthenticated requests to the Account
 * controller's LogOn action and otherwise renders its view. LinkHelp redirects off-site. Every
 * other action renders the view named after it, with no model and no login check of its own, so
 * any access rule for those actions has to come from outside this class.
 */
using System;
using System.Web.Mvc;
using System.Web.Security;

namespace H.CoWebSite.Controllers
{
    [HandleError]
    public class HomeController : Controller
    {
        public ActionResult Index() {
            //没有授权则定向到LogOn提示授权登录
            if (!Request.IsAuthenticated)
            {
                // Returning here keeps anonymous users from reaching the Index view;
                // RedirectToAction answers with a temporary redirect to Account/LogOn.
                return RedirectToAction("LogOn", "Account");
            }

            return View();
        }

        public ActionResult Help()
        {
            return View();
        }

        public ActionResult About()
        {
            return View();
        }

        public ActionResult CMS()
        {
            return View();
        }

        public ActionResult DbAppSetting()
        {
            return View();
        }

        public ActionResult Dictionary()
        {
            return View();
        }

        public ActionResult MvcSetting()
        {
            return View();
        }

        public ActionResult RouteSetting()
        {
            return View();
        }

        public ActionResult ManagerMap()
        {
            return View();
        }

        public ActionResult ManagerReg() {
            return View();
        }

        public ActionResult SystemManager()
        {
            return View();
        }

        public ActionResult ChangePWD()
        {
            return View();
        }

        public ActionResult CreateManager()
        {
            return View();
        }

        public ActionResult CreateCMS() {
            return View();
        }

        public ActionResult EditCMS()
        {
            return View();
        }

        public ActionResult RemoveCMS()
        {
            return View();
        }

        public ActionResult LinkHelp()
        {
            // Sends a temporary redirect to a fixed external help page instead of rendering a
            // view.
            return Redirect("http://www.vendor.example/product/cms/help");
        }
  
         
        
    }
}
