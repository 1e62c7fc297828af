/*
 * Adapts a MembershipProvider to IMembershipService by passing each call straight through. By
 * default it uses Membership.Provider, the provider configured for the application.
 */
using System.Web.Security;

namespace H.CoWebSite.Controllers
{
    /// <summary>
    /// 会员服务：交给 Web.config 中的默认 MembershipProvider。
    /// </summary>
    public class AccountMembershipService : IMembershipService
    {
        private readonly MembershipProvider provider;

        public AccountMembershipService() : this(Membership.Provider) { }

        public AccountMembershipService(MembershipProvider provider)
        {
            this.provider = provider;
        }

        public int MinPasswordLength
        {
            get { return provider.MinRequiredPasswordLength; }
        }

        public bool ValidateUser(string userName, string password)
        {
            return provider.ValidateUser(userName, password);
        }

        public MembershipCreateStatus CreateUser(string userName, string password, string email)
        {
            MembershipCreateStatus status;
            // The user is created approved, with no password question, answer or provider key. The
            // returned MembershipUser is discarded, and only the status from the out parameter is
            // returned.
            provider.CreateUser(userName, password, email, null, null, true, null, out status);
            return status;
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword)
        {
            return provider.ChangePassword(userName, oldPassword, newPassword);
        }
    }
}
