/*
 * Maps the vw_aspnet_MembershipUsers view to a class with one property for each of its 23 columns,
 * most of them nullable. Static methods create and dispose their own DA per call, so they neither
 * read nor change an instance's DA. The instance Insert reads every property and sends them
 * through the DA property, which creates and keeps a DA until Dispose. To run Insert on an
 * existing DA, assign it first. Otherwise use the object in a using block so the kept DA is
 * released.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace H.Models
{
    /// <summary>
    /// Properties and Insert read and write only this object's fields. The static methods work on
    /// whatever object they are handed and never touch an instance.
    /// </summary>
    public class vw_aspnet_MembershipUsers : IDisposable
    {
        #region Private Data Member

        /// <summary>
        /// Stays null until DA is assigned or first read. Dispose works on whatever the DA property
        /// returns.
        /// </summary>
        private H.Database.SqlDataAccess da;
        /// <summary>
        /// A Guid is a value type, so UserId always holds some value and is sent by Insert even if
        /// it was never set.
        /// </summary>
        private Guid _UserId;
        /// <summary>
        /// The nullable ints, bools and DateTimes can hold no value at all. Insert passes them to
        /// CreateDbParameter exactly as they are, null included.
        /// </summary>
        private int? _PasswordFormat;
        private string _MobilePIN;
        private string _Email;
        private string _LoweredEmail;
        private string _PasswordQuestion;
        private string _PasswordAnswer;
        private bool? _IsApproved;
        private bool? _IsLockedOut;
        private DateTime? _CreateDate;
        private DateTime? _LastLoginDate;
        private DateTime? _LastPasswordChangedDate;
        private DateTime? _LastLockoutDate;
        private int? _FailedPasswordAttemptCount;
        private DateTime? _FailedPasswordAttemptWindowStart;
        private int? _FailedPasswordAnswerAttemptCount;
        private DateTime? _FailedPasswordAnswerAttemptWindowStart;
        private string _Comment;
        /// <summary>
        /// This has the same Guid type as ApplicationId in vw_aspnet_Applications, so values from
        /// the two models can be compared directly.
        /// </summary>
        private Guid _ApplicationId;
        private string _UserName;
        private string _MobileAlias;
        private bool? _IsAnonymous;
        private DateTime? _LastActivityDate;
        #endregion

        #region Public Properties


        /// <summary>
        /// Until an instance is assigned, the first read creates a DA and keeps it, so every use
        /// shares that instance.
        /// </summary>
        public virtual H.Database.SqlDataAccess DA
        {
            // The null check runs on every read. Two threads reading at once on a fresh object
            // could each create a DA, and only the last one assigned is kept.
            get
            {
                return da == null ? (da = new DA()) : da;
            }
            // Assigning null makes the next read create a new DA. Any DA held before is left as it
            // was.
            set { da = value; }

        }

        public virtual Guid UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        public virtual int? PasswordFormat
        {
            get { return _PasswordFormat; }
            set { _PasswordFormat = value; }
        }

        public virtual string MobilePIN
        {
            get { return _MobilePIN; }
            set { _MobilePIN = value; }
        }

        public virtual string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public virtual string LoweredEmail
        {
            get { return _LoweredEmail; }
            set { _LoweredEmail = value; }
        }

        public virtual string PasswordQuestion
        {
            get { return _PasswordQuestion; }
            set { _PasswordQuestion = value; }
        }

        public virtual string PasswordAnswer
        {
            get { return _PasswordAnswer; }
            set { _PasswordAnswer = value; }
        }

        public virtual bool? IsApproved
        {
            get { return _IsApproved; }
            set { _IsApproved = value; }
        }

        public virtual bool? IsLockedOut
        {
            get { return _IsLockedOut; }
            set { _IsLockedOut = value; }
        }

        public virtual DateTime? CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        public virtual DateTime? LastLoginDate
        {
            get { return _LastLoginDate; }
            set { _LastLoginDate = value; }
        }

        public virtual DateTime? LastPasswordChangedDate
        {
            get { return _LastPasswordChangedDate; }
            set { _LastPasswordChangedDate = value; }
        }

        public virtual DateTime? LastLockoutDate
        {
            get { return _LastLockoutDate; }
            set { _LastLockoutDate = value; }
        }

        public virtual int? FailedPasswordAttemptCount
        {
            get { return _FailedPasswordAttemptCount; }
            set { _FailedPasswordAttemptCount = value; }
        }

        public virtual DateTime? FailedPasswordAttemptWindowStart
        {
            get { return _FailedPasswordAttemptWindowStart; }
            set { _FailedPasswordAttemptWindowStart = value; }
        }

        public virtual int? FailedPasswordAnswerAttemptCount
        {
            get { return _FailedPasswordAnswerAttemptCount; }
            set { _FailedPasswordAnswerAttemptCount = value; }
        }

        public virtual DateTime? FailedPasswordAnswerAttemptWindowStart
        {
            get { return _FailedPasswordAnswerAttemptWindowStart; }
            set { _FailedPasswordAnswerAttemptWindowStart = value; }
        }

        public virtual string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        public virtual Guid ApplicationId
        {
            get { return _ApplicationId; }
            set { _ApplicationId = value; }
        }

        public virtual string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public virtual string MobileAlias
        {
            get { return _MobileAlias; }
            set { _MobileAlias = value; }
        }

        public virtual bool? IsAnonymous
        {
            get { return _IsAnonymous; }
            set { _IsAnonymous = value; }
        }

        public virtual DateTime? LastActivityDate
        {
            get { return _LastActivityDate; }
            set { _LastActivityDate = value; }
        }


        #endregion

        /// <summary>
        /// Hands the argument to the DA unchanged, with this class as the type argument. The count
        /// is returned before the using block disposes the DA.
        /// </summary>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_MembershipUsers>( queryPropertiesNameAndValue);
        }

        /// <summary>
        /// The table is built before the DA is disposed. It is an in-memory DataTable, so the
        /// caller can still read it afterwards.
        /// </summary>
        public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_MembershipUsers>( queryPropertiesNameAndValue);
        }

        /// <summary>
        /// Unlike the instance Insert, this takes its values from the argument object, not from
        /// this class's properties, and it uses its own short-lived DA.
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_MembershipUsers>( propertiesNameAndValue);
        }

        /// <summary>
        /// The target object and the change object are passed on in that order, so swapping the
        /// arguments swaps their roles in the DA call.
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_MembershipUsers>( targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }

        /// <summary>
        /// Removes through a DA that lives only for this call. An instance's kept DA is not used.
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_MembershipUsers>( targetPropertiesNameAndValue);
        }

        /// <summary>
        /// count(0) counts every row of the view. The scalar is widened to decimal, so callers get
        /// a decimal, not an int.
        /// </summary>
        public static decimal AllRowsCount()
        {
            string sqlCmd = "select count(0) from [vw_aspnet_MembershipUsers];";
            using (var da = new DA())
            {
                return Convert.ToDecimal(da.ExecuteScaler(sqlCmd));
            }
        }

        public static DataTable Query()
        {
            string sqlCmd = "select * from [vw_aspnet_MembershipUsers] ;";

            using (var da = new DA())
            {
                // Only Tables[0] is returned. The query is a single select, so the first table
                // holds the whole view.
                return da.ExecuteDataSet(sqlCmd).Tables[0];
            }
        }

        public virtual bool Insert()
        {
            // The column list and the values list each name all 23 fields in the same order. A
            // column added to one list must be added to the other and to the parameter array
            // below.
            const string sqlCmd = @"insert into [vw_aspnet_MembershipUsers] ([UserId],[PasswordFormat],[MobilePIN],[Email],[LoweredEmail],[PasswordQuestion],[PasswordAnswer],[IsApproved],[IsLockedOut],[CreateDate],[LastLoginDate],[LastPasswordChangedDate],[LastLockoutDate],[FailedPasswordAttemptCount],[FailedPasswordAttemptWindowStart],[FailedPasswordAnswerAttemptCount],[FailedPasswordAnswerAttemptWindowStart],[Comment],[ApplicationId],[UserName],[MobileAlias],[IsAnonymous],[LastActivityDate])
					values (@UserId,@PasswordFormat,@MobilePIN,@Email,@LoweredEmail,@PasswordQuestion,@PasswordAnswer,@IsApproved,@IsLockedOut,@CreateDate,@LastLoginDate,@LastPasswordChangedDate,@LastLockoutDate,@FailedPasswordAttemptCount,@FailedPasswordAttemptWindowStart,@FailedPasswordAnswerAttemptCount,@FailedPasswordAnswerAttemptWindowStart,@Comment,@ApplicationId,@UserName,@MobileAlias,@IsAnonymous,@LastActivityDate);";

            // Both ExecuteNonQuery and CreateDbParameter go through the DA property, so the first
            // of these reads creates the DA that Dispose later releases.
            var result = DA.ExecuteNonQuery(sqlCmd, new SqlParameter[]{
				DA.CreateDbParameter("UserId", this.UserId),
				DA.CreateDbParameter("PasswordFormat", this.PasswordFormat),
				DA.CreateDbParameter("MobilePIN", this.MobilePIN),
				DA.CreateDbParameter("Email", this.Email),
				DA.CreateDbParameter("LoweredEmail", this.LoweredEmail),
				DA.CreateDbParameter("PasswordQuestion", this.PasswordQuestion),
				DA.CreateDbParameter("PasswordAnswer", this.PasswordAnswer),
				DA.CreateDbParameter("IsApproved", this.IsApproved),
				DA.CreateDbParameter("IsLockedOut", this.IsLockedOut),
				DA.CreateDbParameter("CreateDate", this.CreateDate),
				DA.CreateDbParameter("LastLoginDate", this.LastLoginDate),
				DA.CreateDbParameter("LastPasswordChangedDate", this.LastPasswordChangedDate),
				DA.CreateDbParameter("LastLockoutDate", this.LastLockoutDate),
				DA.CreateDbParameter("FailedPasswordAttemptCount", this.FailedPasswordAttemptCount),
				DA.CreateDbParameter("FailedPasswordAttemptWindowStart", this.FailedPasswordAttemptWindowStart),
				DA.CreateDbParameter("FailedPasswordAnswerAttemptCount", this.FailedPasswordAnswerAttemptCount),
				DA.CreateDbParameter("FailedPasswordAnswerAttemptWindowStart", this.FailedPasswordAnswerAttemptWindowStart),
				DA.CreateDbParameter("Comment", this.Comment),
				DA.CreateDbParameter("ApplicationId", this.ApplicationId),
				DA.CreateDbParameter("UserName", this.UserName),
				DA.CreateDbParameter("MobileAlias", this.MobileAlias),
				DA.CreateDbParameter("IsAnonymous", this.IsAnonymous),
				DA.CreateDbParameter("LastActivityDate", this.LastActivityDate),
				});

            // Only -1 gives false. Every other count, including 0 rows, gives true.
            return result == -1 ? false : true;
        }


        /// <summary>
        /// This disposes the assigned DA. If none was assigned, it disposes the one the DA property
        /// created and kept.
        /// </summary>
        public void Dispose()
        {
            this.DA.Dispose();
        }
    }
}
