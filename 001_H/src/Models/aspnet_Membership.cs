/*
 * Maps one row of the aspnet_Membership table, keyed by UserId, to an object and offers static and
 * instance reads and writes on that table. Insert, Edit and the instance Remove send their
 * commands through the DA property, and Dispose disposes that same instance afterwards. The
 * instance Reader and IsExists, and most static members, instead open and dispose a fresh DA for
 * each call, either directly or through the static Reader. The Get* helpers each fetch one column
 * for a UserId through the column-list Reader and turn DBNull or a missing row into null or the
 * type's default. Two lazily loaded properties give the related aspnet_Applications and
 * aspnet_Users objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using H.Database;
using System.Text;
namespace H.Models
{
    /// <summary>
    /// 模型
    /// </summary> 
  public  class aspnet_Membership:IDisposable 
    {
		#region SqlDataAccess
		/// <summary>
		/// Backing field for DA. It stays null until either the getter or the setter fills it, and
		/// Dispose later acts on whatever it holds.
		/// </summary>
		private SqlDataAccess da;
		public virtual SqlDataAccess DA {
            // When no DA has been assigned, the first read creates one and stores it, so later
            // reads share that instance.
            get { return da == null ? da = new DA() : da; }
			// Assigning a DA before calling Insert, Edit or Remove makes those commands run on it,
			// and Dispose on this object will then dispose the assigned instance too.
			set{ da=value; }
		}
		#endregion
 
		#region Property
		/// <summary>
		/// The fields mirror the table's columns. Apart from the two Guid keys they use nullable
		/// types, so a database NULL stays distinct from 0, false or a real date.
		/// </summary>
		private Guid applicationId;
        public  virtual Guid ApplicationId {
            get { return applicationId;}
            set { applicationId = value; }
        }
 
 
		/// <summary>
		/// UserId is the value that every single-row statement below filters on. Insert does not
		/// write it.
		/// </summary>
		private Guid userId;
        public  virtual Guid UserId {
            get { return userId;}
            set { userId = value; }
        }
 
 
		private string password;
        public  virtual string Password {
            get { return password;}
            set { password = value; }
        }
 
 
		private Int32? passwordFormat;
        public  virtual Int32? PasswordFormat {
            get { return passwordFormat;}
            set { passwordFormat = value; }
        }
 
 
		private string passwordSalt;
        public  virtual string PasswordSalt {
            get { return passwordSalt;}
            set { passwordSalt = value; }
        }
 
 
		private string mobilePIN;
        public  virtual string MobilePIN {
            get { return mobilePIN;}
            set { mobilePIN = value; }
        }
 
 
		private string email;
        public  virtual string Email {
            get { return email;}
            set { email = value; }
        }
 
 
		private string loweredEmail;
        public  virtual string LoweredEmail {
            get { return loweredEmail;}
            set { loweredEmail = value; }
        }
 
 
		private string passwordQuestion;
        public  virtual string PasswordQuestion {
            get { return passwordQuestion;}
            set { passwordQuestion = value; }
        }
 
 
		private string passwordAnswer;
        public  virtual string PasswordAnswer {
            get { return passwordAnswer;}
            set { passwordAnswer = value; }
        }
 
 
		private Boolean? isApproved;
        public  virtual Boolean? IsApproved {
            get { return isApproved;}
            set { isApproved = value; }
        }
 
 
		private Boolean? isLockedOut;
        public  virtual Boolean? IsLockedOut {
            get { return isLockedOut;}
            set { isLockedOut = value; }
        }
 
 
		private DateTime? createDate;
        public  virtual DateTime? CreateDate {
            get { return createDate;}
            set { createDate = value; }
        }
 
 
		private DateTime? lastLoginDate;
        public  virtual DateTime? LastLoginDate {
            get { return lastLoginDate;}
            set { lastLoginDate = value; }
        }
 
 
		private DateTime? lastPasswordChangedDate;
        public  virtual DateTime? LastPasswordChangedDate {
            get { return lastPasswordChangedDate;}
            set { lastPasswordChangedDate = value; }
        }
 
 
		private DateTime? lastLockoutDate;
        public  virtual DateTime? LastLockoutDate {
            get { return lastLockoutDate;}
            set { lastLockoutDate = value; }
        }
 
 
		private Int32? failedPasswordAttemptCount;
        public  virtual Int32? FailedPasswordAttemptCount {
            get { return failedPasswordAttemptCount;}
            set { failedPasswordAttemptCount = value; }
        }
 
 
		private DateTime? failedPasswordAttemptWindowStart;
        public  virtual DateTime? FailedPasswordAttemptWindowStart {
            get { return failedPasswordAttemptWindowStart;}
            set { failedPasswordAttemptWindowStart = value; }
        }
 
 
		private Int32? failedPasswordAnswerAttemptCount;
        public  virtual Int32? FailedPasswordAnswerAttemptCount {
            get { return failedPasswordAnswerAttemptCount;}
            set { failedPasswordAnswerAttemptCount = value; }
        }
 
 
		private DateTime? failedPasswordAnswerAttemptWindowStart;
        public  virtual DateTime? FailedPasswordAnswerAttemptWindowStart {
            get { return failedPasswordAnswerAttemptWindowStart;}
            set { failedPasswordAnswerAttemptWindowStart = value; }
        }
 
 
		private string comment;
        public  virtual string Comment {
            get { return comment;}
            set { comment = value; }
        } 
		#endregion	
    
		#region 初始实体
		/// <summary>
		/// Reads only the ApplicationId column for the given user. A missing row and a NULL cell
		/// both give the default Guid, so the caller cannot tell the two cases apart.
		/// </summary>
		public static Guid GetApplicationId(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "ApplicationId"});
			 // If several rows come back, only the first one is read.
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["ApplicationId"]==DBNull.Value?new Guid():(Guid)dt.Rows[0]["ApplicationId"];
			 else 
			 	return default(Guid);
		}
 
		/// <summary>
		/// String columns follow the same pattern: both DBNull and no row return null.
		/// </summary>
		public static string GetPassword(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "Password"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["Password"]==DBNull.Value?null:(string)dt.Rows[0]["Password"];
			 else 
			 	return null;
		}
 
		/// <summary>
		/// The (Int32?) cast unboxes the cell, so it needs the column to come back as an Int32. A
		/// NULL cell or a missing row gives a null Int32?.
		/// </summary>
		public static Int32? GetPasswordFormat(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "PasswordFormat"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["PasswordFormat"]==DBNull.Value?new Int32? ():(Int32?)dt.Rows[0]["PasswordFormat"];
			 else 
			 	return default(Int32?);
		}
 
		public static string GetPasswordSalt(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "PasswordSalt"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["PasswordSalt"]==DBNull.Value?null:(string)dt.Rows[0]["PasswordSalt"];
			 else 
			 	return null;
		}
 
		public static string GetMobilePIN(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "MobilePIN"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["MobilePIN"]==DBNull.Value?null:(string)dt.Rows[0]["MobilePIN"];
			 else 
			 	return null;
		}
 
		public static string GetEmail(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "Email"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["Email"]==DBNull.Value?null:(string)dt.Rows[0]["Email"];
			 else 
			 	return null;
		}
 
		public static string GetLoweredEmail(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "LoweredEmail"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["LoweredEmail"]==DBNull.Value?null:(string)dt.Rows[0]["LoweredEmail"];
			 else 
			 	return null;
		}
 
		public static string GetPasswordQuestion(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "PasswordQuestion"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["PasswordQuestion"]==DBNull.Value?null:(string)dt.Rows[0]["PasswordQuestion"];
			 else 
			 	return null;
		}
 
		public static string GetPasswordAnswer(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "PasswordAnswer"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["PasswordAnswer"]==DBNull.Value?null:(string)dt.Rows[0]["PasswordAnswer"];
			 else 
			 	return null;
		}
 
		/// <summary>
		/// Boolean columns follow the same rule: a null result means either that no membership row
		/// exists or that the stored value is NULL.
		/// </summary>
		public static Boolean? GetIsApproved(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "IsApproved"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["IsApproved"]==DBNull.Value?new Boolean? ():(Boolean?)dt.Rows[0]["IsApproved"];
			 else 
			 	return default(Boolean?);
		}
 
		public static Boolean? GetIsLockedOut(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "IsLockedOut"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["IsLockedOut"]==DBNull.Value?new Boolean? ():(Boolean?)dt.Rows[0]["IsLockedOut"];
			 else 
			 	return default(Boolean?);
		}
 
		/// <summary>
		/// Each Get* call runs its own query. Reading several fields this way costs one round trip
		/// per field, whereas the instance Reader fills all of them at once.
		/// </summary>
		public static DateTime? GetCreateDate(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "CreateDate"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["CreateDate"]==DBNull.Value?new DateTime? ():(DateTime?)dt.Rows[0]["CreateDate"];
			 else 
			 	return default(DateTime?);
		}
 
		public static DateTime? GetLastLoginDate(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "LastLoginDate"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["LastLoginDate"]==DBNull.Value?new DateTime? ():(DateTime?)dt.Rows[0]["LastLoginDate"];
			 else 
			 	return default(DateTime?);
		}
 
		public static DateTime? GetLastPasswordChangedDate(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "LastPasswordChangedDate"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["LastPasswordChangedDate"]==DBNull.Value?new DateTime? ():(DateTime?)dt.Rows[0]["LastPasswordChangedDate"];
			 else 
			 	return default(DateTime?);
		}
 
		public static DateTime? GetLastLockoutDate(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "LastLockoutDate"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["LastLockoutDate"]==DBNull.Value?new DateTime? ():(DateTime?)dt.Rows[0]["LastLockoutDate"];
			 else 
			 	return default(DateTime?);
		}
 
		public static Int32? GetFailedPasswordAttemptCount(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "FailedPasswordAttemptCount"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["FailedPasswordAttemptCount"]==DBNull.Value?new Int32? ():(Int32?)dt.Rows[0]["FailedPasswordAttemptCount"];
			 else 
			 	return default(Int32?);
		}
 
		public static DateTime? GetFailedPasswordAttemptWindowStart(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "FailedPasswordAttemptWindowStart"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["FailedPasswordAttemptWindowStart"]==DBNull.Value?new DateTime? ():(DateTime?)dt.Rows[0]["FailedPasswordAttemptWindowStart"];
			 else 
			 	return default(DateTime?);
		}
 
		public static Int32? GetFailedPasswordAnswerAttemptCount(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "FailedPasswordAnswerAttemptCount"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["FailedPasswordAnswerAttemptCount"]==DBNull.Value?new Int32? ():(Int32?)dt.Rows[0]["FailedPasswordAnswerAttemptCount"];
			 else 
			 	return default(Int32?);
		}
 
		public static DateTime? GetFailedPasswordAnswerAttemptWindowStart(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "FailedPasswordAnswerAttemptWindowStart"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["FailedPasswordAnswerAttemptWindowStart"]==DBNull.Value?new DateTime? ():(DateTime?)dt.Rows[0]["FailedPasswordAnswerAttemptWindowStart"];
			 else 
			 	return default(DateTime?);
		}
 
		public static string GetComment(Guid UserId){
             DataTable dt=Reader(UserId,new string[]{ "Comment"});
			 if(dt.Rows.Count>0)
			 	return dt.Rows[0]["Comment"]==DBNull.Value?null:(string)dt.Rows[0]["Comment"];
			 else 
			 	return null;
		}
		#endregion
		
		#region 外键实体
		/// <summary>
		/// Cache for the related application. It stays null until the getter loads it or the setter
		/// assigns it.
		/// </summary>
		private aspnet_Applications applicationId_MappedObject;
		public aspnet_Applications ApplicationId_MappedObject {
			get {
				// The object is loaded only on first access while the field is null. The new
				// instance gets this object's current ApplicationId and then runs its own Reader.
				// If ApplicationId changes later, the cached object is not reloaded unless the
				// setter first clears it.
				if(applicationId_MappedObject==null){
					using(applicationId_MappedObject=new aspnet_Applications()){
					applicationId_MappedObject.ApplicationId = this.ApplicationId;
					applicationId_MappedObject.Reader();
					}
				}
				return applicationId_MappedObject;	
			}
			set {
				applicationId_MappedObject=value;
			}
		}
		/// <summary>
		/// Static form that takes two lookups. It first reads the user's ApplicationId with one
		/// query, then passes that value to aspnet_Applications.Reader and converts the result with
		/// ToModel. When no membership row exists, the default Guid is still passed on.
		/// </summary>
		public static aspnet_Applications  GetApplicationId_MappedObject(Guid UserId) {
			var ApplicationIdEntityValue =GetApplicationId(UserId);
			return aspnet_Applications.Reader(ApplicationIdEntityValue).ToModel<aspnet_Applications>();
		}
		
		private aspnet_Users userId_MappedObject;
		public aspnet_Users UserId_MappedObject {
			get {
				// Same lazy load for the user. It is keyed by this object's UserId, the same key
				// that the membership row uses.
				if(userId_MappedObject==null){
					using(userId_MappedObject=new aspnet_Users()){
					userId_MappedObject.UserId = this.UserId;
					userId_MappedObject.Reader();
					}
				}
				return userId_MappedObject;	
			}
			set {
				userId_MappedObject=value;
			}
		}
		#endregion

		#region 非持久化方法

		/// <summary>
		/// The query object and the aspnet_Membership type argument are passed unchanged to the DA
		/// method with the matching name. The result is that method's count.
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{	
			// Each of these helpers builds its own DA and disposes it. The instance DA property is
			// not used.
			using (var _da=new DA())
            return _da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_Membership>(queryPropertiesNameAndValue);
		}

		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{ 
			using (var _da=new DA())
            return _da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_Membership>(queryPropertiesNameAndValue);
		}
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (var _da=new DA())
            return _da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_Membership>(propertiesNameAndValue);
		}
		/// <summary>
		/// Argument order matters: the target object goes first and the change object second,
		/// exactly as the DA method receives them.
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{	
			using (var _da=new DA())
            return _da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_Membership>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (var _da=new DA())
            return _da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_Membership>(targetPropertiesNameAndValue);
		}  

 

		/// <summary>
		/// count(0) counts every row, because the constant is never NULL. The scalar goes through
		/// Convert.ToDecimal, so the result type is Decimal, not int.
		/// </summary>
		public static Decimal AllRowsCount()
		{
			var commandText = @"select count(0) from [aspnet_Membership];";
			using (var da = new DA())
            { 
				return Convert.ToDecimal(da.ExecuteScaler(commandText));
			}
		}

 
		/// <summary>
		/// Loads the whole table with no filter or paging. The first result table is returned after
		/// the DA has been disposed; a DataSet holds its rows in memory, so the table remains
		/// readable.
		/// </summary>
		public static DataTable Query()
		{   
			var commandText = @"select * from [aspnet_Membership] ;";
            using (var da = new DA())
            {
                var ds = da.ExecuteDataSet(commandText);
                return ds.Tables[0];
            }
		}


 
		#endregion

		#region  增删改查实体

	 
		/// <summary>
		/// Writes the twenty non-key columns from the current property values. UserId is not in the
		/// column list, so whatever the UserId property holds is not inserted.
		/// </summary>
		public virtual  bool Insert()
        {   
            var commandText = @"insert into [aspnet_Membership] ([ApplicationId],[Password],[PasswordFormat],[PasswordSalt],[MobilePIN],[Email],[LoweredEmail],[PasswordQuestion],[PasswordAnswer],[IsApproved],[IsLockedOut],[CreateDate],[LastLoginDate],[LastPasswordChangedDate],[LastLockoutDate],[FailedPasswordAttemptCount],[FailedPasswordAttemptWindowStart],[FailedPasswordAnswerAttemptCount],[FailedPasswordAnswerAttemptWindowStart],[Comment])
					values (@ApplicationId,@Password,@PasswordFormat,@PasswordSalt,@MobilePIN,@Email,@LoweredEmail,@PasswordQuestion,@PasswordAnswer,@IsApproved,@IsLockedOut,@CreateDate,@LastLoginDate,@LastPasswordChangedDate,@LastLockoutDate,@FailedPasswordAttemptCount,@FailedPasswordAttemptWindowStart,@FailedPasswordAnswerAttemptCount,@FailedPasswordAnswerAttemptWindowStart,@Comment);";
             // This runs on the shared DA. Repeated Insert calls on one object reuse that instance
             // until Dispose is called.
             var count = this.DA.ExecuteNonQuery(commandText, 
							this.DA.CreateDbParameter("ApplicationId",ApplicationId),
							this.DA.CreateDbParameter("Password",Password),
							this.DA.CreateDbParameter("PasswordFormat",PasswordFormat),
							this.DA.CreateDbParameter("PasswordSalt",PasswordSalt),
							this.DA.CreateDbParameter("MobilePIN",MobilePIN),
							this.DA.CreateDbParameter("Email",Email),
							this.DA.CreateDbParameter("LoweredEmail",LoweredEmail),
							this.DA.CreateDbParameter("PasswordQuestion",PasswordQuestion),
							this.DA.CreateDbParameter("PasswordAnswer",PasswordAnswer),
							this.DA.CreateDbParameter("IsApproved",IsApproved),
							this.DA.CreateDbParameter("IsLockedOut",IsLockedOut),
							this.DA.CreateDbParameter("CreateDate",CreateDate),
							this.DA.CreateDbParameter("LastLoginDate",LastLoginDate),
							this.DA.CreateDbParameter("LastPasswordChangedDate",LastPasswordChangedDate),
							this.DA.CreateDbParameter("LastLockoutDate",LastLockoutDate),
							this.DA.CreateDbParameter("FailedPasswordAttemptCount",FailedPasswordAttemptCount),
							this.DA.CreateDbParameter("FailedPasswordAttemptWindowStart",FailedPasswordAttemptWindowStart),
							this.DA.CreateDbParameter("FailedPasswordAnswerAttemptCount",FailedPasswordAnswerAttemptCount),
							this.DA.CreateDbParameter("FailedPasswordAnswerAttemptWindowStart",FailedPasswordAnswerAttemptWindowStart),
						this.DA.CreateDbParameter("Comment",Comment)
            );
            // Only -1 counts as failure, and any other count returns true. For example, a return
            // of 1 gives true and a return of -1 gives false.
            return count == -1 ? false : true;
		}


		/// <summary>
		/// Overwrites all twenty non-key columns of the row whose UserId matches. A property that
		/// was never set is still sent, so call Reader first if only some values should change.
		/// </summary>
		public virtual  bool Edit()
        {   
            // where 1=1 is always true; the real filter is [UserId]=@UserId. Edit never changes
            // UserId itself.
            var commandText = @"update [aspnet_Membership] set
						[ApplicationId]=@ApplicationId
						,[Password]=@Password
						,[PasswordFormat]=@PasswordFormat
						,[PasswordSalt]=@PasswordSalt
						,[MobilePIN]=@MobilePIN
						,[Email]=@Email
						,[LoweredEmail]=@LoweredEmail
						,[PasswordQuestion]=@PasswordQuestion
						,[PasswordAnswer]=@PasswordAnswer
						,[IsApproved]=@IsApproved
						,[IsLockedOut]=@IsLockedOut
						,[CreateDate]=@CreateDate
						,[LastLoginDate]=@LastLoginDate
						,[LastPasswordChangedDate]=@LastPasswordChangedDate
						,[LastLockoutDate]=@LastLockoutDate
						,[FailedPasswordAttemptCount]=@FailedPasswordAttemptCount
						,[FailedPasswordAttemptWindowStart]=@FailedPasswordAttemptWindowStart
						,[FailedPasswordAnswerAttemptCount]=@FailedPasswordAnswerAttemptCount
						,[FailedPasswordAnswerAttemptWindowStart]=@FailedPasswordAnswerAttemptWindowStart
						,[Comment]=@Comment
						where 1=1  and [UserId]=@UserId ;";
            var count = this.DA.ExecuteNonQuery(commandText, 
						this.DA.CreateDbParameter("UserId",UserId),this.DA.CreateDbParameter("ApplicationId",ApplicationId),
							this.DA.CreateDbParameter("Password",Password),
							this.DA.CreateDbParameter("PasswordFormat",PasswordFormat),
							this.DA.CreateDbParameter("PasswordSalt",PasswordSalt),
							this.DA.CreateDbParameter("MobilePIN",MobilePIN),
							this.DA.CreateDbParameter("Email",Email),
							this.DA.CreateDbParameter("LoweredEmail",LoweredEmail),
							this.DA.CreateDbParameter("PasswordQuestion",PasswordQuestion),
							this.DA.CreateDbParameter("PasswordAnswer",PasswordAnswer),
							this.DA.CreateDbParameter("IsApproved",IsApproved),
							this.DA.CreateDbParameter("IsLockedOut",IsLockedOut),
							this.DA.CreateDbParameter("CreateDate",CreateDate),
							this.DA.CreateDbParameter("LastLoginDate",LastLoginDate),
							this.DA.CreateDbParameter("LastPasswordChangedDate",LastPasswordChangedDate),
							this.DA.CreateDbParameter("LastLockoutDate",LastLockoutDate),
							this.DA.CreateDbParameter("FailedPasswordAttemptCount",FailedPasswordAttemptCount),
							this.DA.CreateDbParameter("FailedPasswordAttemptWindowStart",FailedPasswordAttemptWindowStart),
							this.DA.CreateDbParameter("FailedPasswordAnswerAttemptCount",FailedPasswordAnswerAttemptCount),
							this.DA.CreateDbParameter("FailedPasswordAnswerAttemptWindowStart",FailedPasswordAnswerAttemptWindowStart),
						this.DA.CreateDbParameter("Comment",Comment)
            );
            // Same rule as Insert. An update that matches no row is reported as success unless the
            // DA returns -1 for it.
            return count == -1 ? false : true;
		}


		/// <summary>
		/// Deletes by the UserId property through the shared DA. The object's other property values
		/// are left as they are.
		/// </summary>
		public virtual  bool Remove()
        {   
            var commandText = @"delete [aspnet_Membership] where 1=1  and [UserId]=@UserId ;";
            var count = this.DA.ExecuteNonQuery(commandText, this.DA.CreateDbParameter("UserId",UserId));
            return count == -1 ? false : true;
		}

		/// <summary>
		/// Static form: it deletes by the given key with its own DA and touches no instance state.
		/// </summary>
		public static  bool Remove(Guid UserId)
        {   var commandText = @"delete [aspnet_Membership] where 1=1  and [UserId]=@UserId ;";
			using (var da = new DA())
            {
				var count = da.ExecuteNonQuery(commandText, da.CreateDbParameter("UserId",UserId));
				return count == -1 ? false : true;
			}
		}


  
        /// <summary>
        /// Fills this object from the row whose UserId equals the UserId property, so UserId must
        /// be set before the call.
        /// </summary>
        public virtual  bool Reader()
        {
            var commandText = @"select * from [aspnet_Membership] where 1=1  and UserId=@UserId ;";
            DataTable dt;
            using (var da = new DA())
            { 
                // The query runs on the local da, which is disposed at the end of the using block.
                dt = da.ExecuteDataSet(commandText,
								da.CreateDbParameter("UserId",UserId)
            ).Tables[0];
            }
            // When no row matches, CopyToMyself is skipped, the properties keep their earlier
            // values, and false is returned.
            if (dt.Rows.Count > 0)
            {
                this.CopyToMyself(dt);
                return true;
            }
            else
                return false;
		}


		/// <summary>
		/// The SQL picks the string 'true' or 'false', and Convert.ToBoolean parses that string
		/// into the bool. It uses a fresh DA, not the shared one.
		/// </summary>
		public  bool IsExists()
        {   
            var commandText = @"if exists (select * from [aspnet_Membership] where 1=1  and [UserId]=@UserId ) select 'true' else select 'false';";
			using (var da = new DA())
            { 
				var exists = da.ExecuteScaler(commandText, da.CreateDbParameter("UserId",UserId));
				return Convert.ToBoolean(exists);
			}
		}

		/// <summary>
		/// Static form of the same check, keyed by the argument instead of the property.
		/// </summary>
		public static  bool IsExists(Guid UserId)
        {
            var commandText = @"if exists (select * from [aspnet_Membership] where 1=1  and [UserId]=@UserId ) select 'true' else select 'false';";
			using (var da = new DA())
            { 
				var exists = da.ExecuteScaler(commandText, da.CreateDbParameter("UserId",UserId));
				return Convert.ToBoolean(exists);
			}
		}
        /// <summary>
        /// A call with only a UserId picks this overload over the params one, and it selects every
        /// column.
        /// </summary>
        public static  DataTable Reader(Guid UserId)
        {
            var commandText = @"select * from [aspnet_Membership] where 1=1  and [UserId]=@UserId ;";
            using (var da = new DA())
            { 
				var ds = da.ExecuteDataSet(commandText, da.CreateDbParameter("UserId",UserId));
                return ds.Tables[0];
            }
		}

		
		/// <summary>
        ///  保留查询列名（不需要查询全部的时候可用）
        /// </summary>
        public static  DataTable Reader(Guid UserId,params string[] resultColumns)
        { 
			// Each requested name is wrapped in square brackets, with any ']' doubled so the name
			// cannot close the bracket early. A null entry becomes an empty name. For example,
			// {"Email","a]b"} gives [Email],[a]]b].
			var columnSb = new StringBuilder();
            for (int i = 0; i < resultColumns.Length; i++)
            {
                var column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
                if (i == 0)
                    columnSb.AppendFormat("[{0}]", column);
                else
                    columnSb.AppendFormat(",[{0}]", column);
            }
			// When no names are given, the builder stays empty, so * is used and every column is
			// returned.
			var commandText = string.Format(@"select {0} from [aspnet_Membership] where 1=1  and [UserId]=@UserId ;"
					, string.IsNullOrEmpty(columnSb.ToString()) ? "*" : columnSb.ToString()
			);
			using (var da = new DA())
            { 
				var ds = da.ExecuteDataSet(commandText,da.CreateDbParameter("UserId",UserId));
                return ds.Tables[0];
			}
		}
        /// <summary>
        /// startIndex is a 1-based row number, because ROW_NUMBER starts at 1, and recodeSize is
        /// the page length. For example, startIndex 11 with recodeSize 10 returns rows 11 to 20,
        /// while startIndex 0 with 10 returns only rows 1 to 9. Each row carries an extra Row
        /// column.
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex,int recodeSize,H.Database.SortOrder sort)
        {   
			// The enum member's name is written straight into ORDER BY after [UserId], so each
			// member's name must be a sort keyword SQL Server accepts. A value with no name gives
			// an empty string, which falls back to the default ascending order.
			var commandText = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [UserId] {0} )AS Row, * from aspnet_Membership
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;"
					,Enum.GetName(typeof(H.Database.SortOrder), sort)
			);
			using (var da = new DA())
            {
                var ds = da.ExecuteDataSet(commandText
								,da.CreateDbParameter("startIndex",startIndex)
								,da.CreateDbParameter("recodeSize",recodeSize)
				);
                return ds.Tables[0];
			}
			
		}
		#endregion
      
        #region Dispose
        /// <summary>
        /// Static members and the instance Reader and IsExists never use this DA. Dispose only
        /// affects the instance used by Insert, Edit and Remove, or one assigned through the
        /// setter.
        /// </summary>
        public void Dispose()
        {
            // If no DA was assigned, this disposes the one the getter created and kept for
            // earlier commands.
            this.DA.Dispose();
        }
        #endregion
    }
}
