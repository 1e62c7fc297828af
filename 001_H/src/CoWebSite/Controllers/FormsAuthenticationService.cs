/*
 * Wraps FormsAuthentication: sign-in writes the authentication cookie for a user name, and
 * sign-out removes it. A persistent cookie survives closing the browser.
 */
using System.Web.Security;

namespace H.CoWebSite.Controllers
{
    /// <summary>
    /// 表单验证：登录时写入验证 Cookie，注销时清除。
    /// </summary>
    public class FormsAuthenticationService : IFormsAuthentication
    {
        public void SignIn(string userName, bool createPersistentCookie)
        {
            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
        }
    }
}
