/*
 * Handles sign-in, sign-out, registration and password change. Each POST action checks its form
 * fields with a private Validate method, then calls the membership service for user data and the
 * forms-authentication service for the login cookie. The Validate methods add messages to
 * ModelState and return ModelState.IsValid, so an error already bound into ModelState also stops
 * the action. Forms that show a password get the minimum length in ViewData["PasswordLength"],
 * which is set before any early return so a redisplayed form still has it.
 */
using System;
using System.Web.Mvc;
using System.Web.Security;

namespace H.CoWebSite.Controllers
{
    /// <summary>
    /// 帐户：登录、注销、注册和修改密码。
    /// </summary>
    [HandleError]
    public class AccountController : Controller
    {
        /// <summary>
        /// MVC uses this constructor, and it wires the real services. The other constructor lets a
        /// caller pass its own.
        /// </summary>
        public AccountController() : this(new FormsAuthenticationService(), new AccountMembershipService()) { }

        public AccountController(IFormsAuthentication formsAuth, IMembershipService membershipService)
        {
            FormsAuth = formsAuth;
            MembershipService = membershipService;
        }

        public IFormsAuthentication FormsAuth { get; private set; }

        public IMembershipService MembershipService { get; private set; }

        public ActionResult LogOn()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LogOn(string userName, string password, bool rememberMe, string returnUrl)
        {
            // On failure the form is shown again with the ModelState messages, and nobody is
            // signed in.
            if (!ValidateLogOn(userName, password))
                return View();

            FormsAuth.SignIn(userName, rememberMe);
            if (!String.IsNullOrEmpty(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Home");
        }

        public ActionResult LogOff()
        {
            FormsAuth.SignOut();
            return RedirectToAction("Index", "Home");
        }

        public ActionResult Register()
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Register(string userName, string email, string password, string confirmPassword)
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            if (ValidateRegistration(userName, email, password, confirmPassword))
            {
                // Reached only when every field check passed. The provider can still refuse, for
                // example with DuplicateUserName, and its status picks the path.
                MembershipCreateStatus createStatus = MembershipService.CreateUser(userName, password, email);
                if (createStatus == MembershipCreateStatus.Success)
                {
                    // A new user is signed in at once with a session-only cookie.
                    FormsAuth.SignIn(userName, false);
                    return RedirectToAction("Index", "Home");
                }
                // The message goes under "_FORM", a key that is not tied to any one field.
                ModelState.AddModelError("_FORM", ErrorCodeToString(createStatus));
            }
            return View();
        }

        [Authorize]
        public ActionResult ChangePassword()
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            return View();
        }

        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult ChangePassword(string currentPassword, string newPassword, string confirmPassword)
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            if (!ValidateChangePassword(currentPassword, newPassword, confirmPassword))
                return View();

            bool changed;
            // Any exception from the membership service counts as a failed change, so the user
            // sees the same message as for a wrong current password.
            try
            {
                // [Authorize] ensures a signed-in user, and that identity's name selects the
                // account to change.
                changed = MembershipService.ChangePassword(User.Identity.Name, currentPassword, newPassword);
            }
            catch (Exception)
            {
                changed = false;
            }
            if (changed)
                return RedirectToAction("ChangePasswordSuccess");
            ModelState.AddModelError("_FORM", "当前密码不正确或新密码无效。");
            return View();
        }

        public ActionResult ChangePasswordSuccess()
        {
            return View();
        }

        #region Validation Methods

        private bool ValidateChangePassword(string currentPassword, string newPassword, string confirmPassword)
        {
            if (String.IsNullOrEmpty(currentPassword))
                ModelState.AddModelError("currentPassword", "请输入当前密码。");
            // Example: with MinPasswordLength 6, "abc" has length 3 and adds "新密码不能少于 6 个字符。". A
            // null password is rejected here too.
            if (newPassword == null || newPassword.Length < MembershipService.MinPasswordLength)
                ModelState.AddModelError("newPassword", String.Format("新密码不能少于 {0} 个字符。", MembershipService.MinPasswordLength));
            // The comparison is ordinal, so case counts. Two nulls compare equal, but a null new
            // password has already failed the check above.
            if (!String.Equals(newPassword, confirmPassword, StringComparison.Ordinal))
                ModelState.AddModelError("_FORM", "新密码与确认密码不一致。");
            return ModelState.IsValid;
        }

        private bool ValidateLogOn(string userName, string password)
        {
            if (String.IsNullOrEmpty(userName))
                ModelState.AddModelError("username", "请输入用户名。");
            if (String.IsNullOrEmpty(password))
                ModelState.AddModelError("password", "请输入密码。");
            // The provider is asked only while ModelState is still valid, so an empty name or
            // password never reaches it.
            if (ModelState.IsValid && !MembershipService.ValidateUser(userName, password))
                ModelState.AddModelError("_FORM", "用户名或密码不正确。");
            return ModelState.IsValid;
        }

        private bool ValidateRegistration(string userName, string email, string password, string confirmPassword)
        {
            if (String.IsNullOrEmpty(userName))
                ModelState.AddModelError("username", "请输入用户名。");
            if (String.IsNullOrEmpty(email))
                ModelState.AddModelError("email", "请输入电子邮件地址。");
            if (password == null || password.Length < MembershipService.MinPasswordLength)
                ModelState.AddModelError("password", String.Format("密码不能少于 {0} 个字符。", MembershipService.MinPasswordLength));
            if (!String.Equals(password, confirmPassword, StringComparison.Ordinal))
                ModelState.AddModelError("_FORM", "密码与确认密码不一致。");
            return ModelState.IsValid;
        }

        /// <summary>
        /// Statuses without a case, such as ProviderError, are appended by their enum name after
        /// "注册失败：".
        /// </summary>
        private static string ErrorCodeToString(MembershipCreateStatus createStatus)
        {
            switch (createStatus)
            {
                case MembershipCreateStatus.DuplicateUserName:
                    return "用户名已存在，请换一个用户名。";
                case MembershipCreateStatus.DuplicateEmail:
                    return "该电子邮件地址已被注册。";
                case MembershipCreateStatus.InvalidPassword:
                    return "密码无效。";
                case MembershipCreateStatus.InvalidEmail:
                    return "电子邮件地址无效。";
                case MembershipCreateStatus.InvalidUserName:
                    return "用户名无效。";
                default:
                    return "注册失败：" + createStatus;
            }
        }
        #endregion
    }
}
