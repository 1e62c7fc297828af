/*
 * Contract for signing a user in, optionally with a persistent cookie, and for signing out.
 */
using System.Web;
using System.Web.Security;

namespace H.CoWebSite.Controllers
{
    public interface IFormsAuthentication
    {
        void SignIn(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
