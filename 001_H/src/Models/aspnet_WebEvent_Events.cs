/*
 * Maps rows of the aspnet_WebEvent_Events table to objects and runs parameterized SQL against it.
 * Instance methods read and write one row, using the object's EventId as the key and its
 * properties as the column values; they share one lazily created helper that Dispose releases.
 * Static methods each open their own helper inside a using block and return a DataTable, a single
 * column value, a count or a flag. The per-column getters all go through the column-selecting
 * Reader overload and turn DBNull into null. Paging numbers rows by EventId with ROW_NUMBER and
 * keeps only one window of them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using H.Database;

namespace H.Models
{
    /// <summary>
    /// Holds one event row as nullable fields, so a DBNull column or an unset property is simply
    /// null; disposing it disposes the helper behind DA.
    /// </summary>
    public class aspnet_WebEvent_Events : IDisposable
    {
        /// <summary>
        /// Backing field for DA; it stays null until DA is first read or assigned.
        /// </summary>
        private SqlDataAccess da;

        public virtual SqlDataAccess DA
        {
            // When no helper has been set, the first read builds a DA and keeps it, so later
            // reads share that instance.
            get { return da ?? (da = new DA()); }
            set { da = value; }
        }

        /// <summary>
        /// Key of the row; Edit, Remove, Reader(), and IsExists() read it, but Insert does not
        /// write it.
        /// </summary>
        string eventId;
        public virtual string EventId 
        {
            get { return eventId; }
            set { eventId = value; }
        }
        DateTime? eventTimeUtc;
        public virtual DateTime? EventTimeUtc 
        {
            get { return eventTimeUtc; }
            set { eventTimeUtc = value; }
        }
        DateTime? eventTime;
        public virtual DateTime? EventTime 
        {
            get { return eventTime; }
            set { eventTime = value; }
        }
        string eventType;
        public virtual string EventType 
        {
            get { return eventType; }
            set { eventType = value; }
        }
        decimal? eventSequence;
        public virtual decimal? EventSequence 
        {
            get { return eventSequence; }
            set { eventSequence = value; }
        }
        decimal? eventOccurrence;
        public virtual decimal? EventOccurrence 
        {
            get { return eventOccurrence; }
            set { eventOccurrence = value; }
        }
        int? eventCode;
        public virtual int? EventCode 
        {
            get { return eventCode; }
            set { eventCode = value; }
        }
        int? eventDetailCode;
        public virtual int? EventDetailCode 
        {
            get { return eventDetailCode; }
            set { eventDetailCode = value; }
        }
        string message;
        public virtual string Message 
        {
            get { return message; }
            set { message = value; }
        }
        string applicationPath;
        public virtual string ApplicationPath 
        {
            get { return applicationPath; }
            set { applicationPath = value; }
        }
        string applicationVirtualPath;
        public virtual string ApplicationVirtualPath 
        {
            get { return applicationVirtualPath; }
            set { applicationVirtualPath = value; }
        }
        string machineName;
        public virtual string MachineName 
        {
            get { return machineName; }
            set { machineName = value; }
        }
        string requestUrl;
        public virtual string RequestUrl 
        {
            get { return requestUrl; }
            set { requestUrl = value; }
        }
        string exceptionType;
        public virtual string ExceptionType 
        {
            get { return exceptionType; }
            set { exceptionType = value; }
        }
        string details;
        public virtual string Details 
        {
            get { return details; }
            set { details = value; }
        }
        /// <summary>
        /// Per-column getters share one pattern: select just that column for the key, read the
        /// first row, and map DBNull to null. A missing row also yields null, so null cannot tell
        /// "no such event" from "column is NULL". The nullable casts unbox, so a column whose
        /// stored type differs from the cast type throws InvalidCastException instead of
        /// converting.
        /// </summary>
        public static DateTime? GetEventTimeUtc(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventTimeUtc");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventTimeUtc"] == DBNull.Value ? (DateTime?)null : (DateTime?)dt.Rows[0]["EventTimeUtc"];
            }
            else return null;
            
        }
        public static DateTime? GetEventTime(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventTime");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventTime"] == DBNull.Value ? (DateTime?)null : (DateTime?)dt.Rows[0]["EventTime"];
            }
            else return null;
            
        }
        /// <summary>
        /// String getters test DBNull with != and so order the branches the other way, with the
        /// same result as the value-type getters.
        /// </summary>
        public static string GetEventType(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventType");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventType"] != DBNull.Value ? (string)dt.Rows[0]["EventType"] : null;
            }
            else return null;
            
        }
        /// <summary>
        /// EventSequence and EventOccurrence come back as decimal, so the column value must be
        /// boxed as decimal for this unboxing cast to succeed.
        /// </summary>
        public static decimal? GetEventSequence(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventSequence");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventSequence"] == DBNull.Value ? (decimal?)null : (decimal?)dt.Rows[0]["EventSequence"];
            }
            else return null;
            
        }
        public static decimal? GetEventOccurrence(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventOccurrence");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventOccurrence"] == DBNull.Value ? (decimal?)null : (decimal?)dt.Rows[0]["EventOccurrence"];
            }
            else return null;
            
        }
        public static int? GetEventCode(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventCode");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventCode"] == DBNull.Value ? (int?)null : (int?)dt.Rows[0]["EventCode"];
            }
            else return null;
            
        }
        public static int? GetEventDetailCode(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"EventDetailCode");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["EventDetailCode"] == DBNull.Value ? (int?)null : (int?)dt.Rows[0]["EventDetailCode"];
            }
            else return null;
            
        }
        public static string GetMessage(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"Message");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["Message"] != DBNull.Value ? (string)dt.Rows[0]["Message"] : null;
            }
            else return null;
            
        }
        public static string GetApplicationPath(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"ApplicationPath");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["ApplicationPath"] != DBNull.Value ? (string)dt.Rows[0]["ApplicationPath"] : null;
            }
            else return null;
            
        }
        public static string GetApplicationVirtualPath(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"ApplicationVirtualPath");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["ApplicationVirtualPath"] != DBNull.Value ? (string)dt.Rows[0]["ApplicationVirtualPath"] : null;
            }
            else return null;
            
        }
        public static string GetMachineName(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"MachineName");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["MachineName"] != DBNull.Value ? (string)dt.Rows[0]["MachineName"] : null;
            }
            else return null;
            
        }
        public static string GetRequestUrl(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"RequestUrl");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["RequestUrl"] != DBNull.Value ? (string)dt.Rows[0]["RequestUrl"] : null;
            }
            else return null;
            
        }
        public static string GetExceptionType(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"ExceptionType");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["ExceptionType"] != DBNull.Value ? (string)dt.Rows[0]["ExceptionType"] : null;
            }
            else return null;
            
        }
        public static string GetDetails(string EventId)
        {
            DataTable dt = aspnet_WebEvent_Events.Reader(EventId,"Details");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["Details"] != DBNull.Value ? (string)dt.Rows[0]["Details"] : null;
            }
            else return null;
            
        }

        /// <summary>
        /// Each of these five wrappers opens a new helper, forwards its argument with this class as
        /// the type argument, and disposes the helper when the call returns.
        /// </summary>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue) 
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_WebEvent_Events>(queryPropertiesNameAndValue);
        }
        public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_WebEvent_Events>(queryPropertiesNameAndValue);
        }
        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_WebEvent_Events>(propertiesNameAndValue);
        }
        /// <summary>
        /// The first object identifies the rows to target, and the second carries the values to
        /// change, in that order.
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_WebEvent_Events>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }
        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_WebEvent_Events>(targetPropertiesNameAndValue);
        }
        /// <summary>
        /// count(0) counts every row, and Convert.ToDecimal accepts the scalar whatever numeric
        /// type it arrives as.
        /// </summary>
        public static decimal AllRowsCount()
        {
            string sql = @"select count(0) from [aspnet_WebEvent_Events];";
            using (SqlDataAccess da = new DA())
            {
                return Convert.ToDecimal(da.ExecuteScaler(sql));
            }
        }
        /// <summary>
        /// Returns the whole table unfiltered as the first table of the data set.
        /// </summary>
        public static DataTable Query()
        {
            string sql = @"select * from [aspnet_WebEvent_Events] ;";
            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql).Tables[0];
            }
        }
        /// <summary>
        /// Writes the fourteen data columns from the current property values; EventId is not in the
        /// column list. Only a result of -1 counts as failure, so any other value, including 0,
        /// returns true.
        /// </summary>
        public virtual bool Insert()
        {
            string sql = @"insert into [aspnet_WebEvent_Events] ([EventTimeUtc],[EventTime],[EventType],[EventSequence],[EventOccurrence],[EventCode],[EventDetailCode],[Message],[ApplicationPath],[ApplicationVirtualPath],[MachineName],[RequestUrl],[ExceptionType],[Details])
					values (@EventTimeUtc,@EventTime,@EventType,@EventSequence,@EventOccurrence,@EventCode,@EventDetailCode,@Message,@ApplicationPath,@ApplicationVirtualPath,@MachineName,@RequestUrl,@ExceptionType,@Details);";
            int result = DA.ExecuteNonQuery(sql,
						DA.CreateDbParameter("EventTimeUtc", EventTimeUtc),
						DA.CreateDbParameter("EventTime", EventTime),
						DA.CreateDbParameter("EventType", EventType),
						DA.CreateDbParameter("EventSequence", EventSequence),
						DA.CreateDbParameter("EventOccurrence", EventOccurrence),
						DA.CreateDbParameter("EventCode", EventCode),
						DA.CreateDbParameter("EventDetailCode", EventDetailCode),
						DA.CreateDbParameter("Message", Message),
						DA.CreateDbParameter("ApplicationPath", ApplicationPath),
						DA.CreateDbParameter("ApplicationVirtualPath", ApplicationVirtualPath),
						DA.CreateDbParameter("MachineName", MachineName),
						DA.CreateDbParameter("RequestUrl", RequestUrl),
						DA.CreateDbParameter("ExceptionType", ExceptionType),
						DA.CreateDbParameter("Details", Details));
            return result == -1 ? false : true;
        }
        /// <summary>
        /// Overwrites all fourteen data columns of the row matching EventId with the current
        /// property values. Call Reader() first when only some fields should change, or the unset
        /// ones are written as they stand.
        /// </summary>
        public virtual bool Edit()
        {
            // The 1=1 prefix is always true and leaves the filter to the EventId comparison alone.
            string sql = @"update [aspnet_WebEvent_Events] set
						[EventTimeUtc]=@EventTimeUtc
						,[EventTime]=@EventTime
						,[EventType]=@EventType
						,[EventSequence]=@EventSequence
						,[EventOccurrence]=@EventOccurrence
						,[EventCode]=@EventCode
						,[EventDetailCode]=@EventDetailCode
						,[Message]=@Message
						,[ApplicationPath]=@ApplicationPath
						,[ApplicationVirtualPath]=@ApplicationVirtualPath
						,[MachineName]=@MachineName
						,[RequestUrl]=@RequestUrl
						,[ExceptionType]=@ExceptionType
						,[Details]=@Details
						where 1=1  and [EventId]=@EventId ;";
            // EventId is passed only for the WHERE clause; it is never in the SET list, so the key
            // itself cannot be changed here.
            int result = DA.ExecuteNonQuery(sql,
						DA.CreateDbParameter("EventId", EventId),
						DA.CreateDbParameter("EventTimeUtc", EventTimeUtc),
						DA.CreateDbParameter("EventTime", EventTime),
						DA.CreateDbParameter("EventType", EventType),
						DA.CreateDbParameter("EventSequence", EventSequence),
						DA.CreateDbParameter("EventOccurrence", EventOccurrence),
						DA.CreateDbParameter("EventCode", EventCode),
						DA.CreateDbParameter("EventDetailCode", EventDetailCode),
						DA.CreateDbParameter("Message", Message),
						DA.CreateDbParameter("ApplicationPath", ApplicationPath),
						DA.CreateDbParameter("ApplicationVirtualPath", ApplicationVirtualPath),
						DA.CreateDbParameter("MachineName", MachineName),
						DA.CreateDbParameter("RequestUrl", RequestUrl),
						DA.CreateDbParameter("ExceptionType", ExceptionType),
						DA.CreateDbParameter("Details", Details));
            return result == -1 ? false : true;
        }
        /// <summary>
        /// Deletes by this object's EventId through the shared DA helper, which is not disposed
        /// here because later calls on the same object reuse it.
        /// </summary>
        public virtual bool Remove()
        {
            string sql = @"delete [aspnet_WebEvent_Events] where 1=1  and [EventId]=@EventId ;";
            int result = DA.ExecuteNonQuery(sql, DA.CreateDbParameter("EventId", EventId));
            return result == -1 ? false : true;
        }
        /// <summary>
        /// Static counterpart of Remove() that takes the key as an argument and uses a helper of
        /// its own for just this call.
        /// </summary>
        public static bool Remove(string EventId)
        {
            string sql = @"delete [aspnet_WebEvent_Events] where 1=1  and [EventId]=@EventId ;";
            using (SqlDataAccess da = new DA())
            {
                int result = da.ExecuteNonQuery(sql, da.CreateDbParameter("EventId", EventId));
                return result == -1 ? false : true;
            }
        }
        /// <summary>
        /// Fills this object from the row matching EventId and returns true, or returns false and
        /// leaves the properties untouched when no row matches. It uses a short-lived helper, not
        /// the DA property.
        /// </summary>
        public virtual bool Reader()
        {
            string sql = @"select * from [aspnet_WebEvent_Events] where 1=1  and EventId=@EventId ;";
            DataTable dt;
            using (SqlDataAccess da = new DA())
            {
                dt = da.ExecuteDataSet(sql, da.CreateDbParameter("EventId", EventId)).Tables[0];
            }
            // The data set is read after the using block ends, because the DataTable already holds
            // the rows in memory.
            if (dt.Rows.Count > 0)
            {
                this.CopyToMyself(dt);
                return true;
            }
            else
                return false;
        }
        public bool IsExists()
        {
            // The query itself yields the text 'true' or 'false', and Convert.ToBoolean parses
            // that text into the result.
            string sql = @"if exists (select * from [aspnet_WebEvent_Events] where 1=1  and [EventId]=@EventId ) select 'true' else select 'false';";
            using (SqlDataAccess da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql, da.CreateDbParameter("EventId", EventId)));
            }
        }
        /// <summary>
        /// Same check as the instance IsExists, but for a key passed in, so no object needs to be
        /// built first.
        /// </summary>
        public static bool IsExists(string EventId)
        {
            string sql = @"if exists (select * from [aspnet_WebEvent_Events] where 1=1  and [EventId]=@EventId ) select 'true' else select 'false';";
            using (SqlDataAccess da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql, da.CreateDbParameter("EventId", EventId)));
            }
        }
        /// <summary>
        /// Returns every column of the matching row as a table, which is empty when the key is not
        /// found.
        /// </summary>
        public static DataTable Reader(string EventId)
        {
            string sql = @"select * from [aspnet_WebEvent_Events] where 1=1  and [EventId]=@EventId ;";
            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("EventId", EventId)).Tables[0];
            }
        }
        /// <summary>
        /// Selects only the named columns, each bracketed with any "]" doubled as "]]". For
        /// example, {"Message","Details"} gives "[Message],[Details]". An empty array leaves the
        /// builder empty, so the query falls back to "*". A null entry becomes "[]", which is not
        /// empty, so it does not trigger the fallback.
        /// </summary>
        public static DataTable Reader(string EventId, params string[] resultColumns)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < resultColumns.Length; i++)
            {
                // Doubling "]" keeps a name inside its own brackets, so the name cannot end the
                // identifier early.
                string column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
                if (i == 0)
                    sb.AppendFormat("[{0}]", column);
                else
                    sb.AppendFormat(",[{0}]", column);
            }
            // A call with only the key binds to the one-argument Reader overload, so this "*"
            // branch is reached only through an explicit empty array.
            string sql = String.Format(@"select {0} from [aspnet_WebEvent_Events] where 1=1  and [EventId]=@EventId ;", string.IsNullOrEmpty(sb.ToString()) ? "*" : sb.ToString());
            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("EventId", EventId)).Tables[0];
            }
        }
        /// <summary>
        /// Pages through the table ordered by EventId. startIndex is 1-based because ROW_NUMBER
        /// starts at 1, and the window is startIndex through startIndex + recodeSize - 1. For
        /// example, startIndex 11 and recodeSize 10 give rows 11 to 20. The result carries an extra
        /// Row column.
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
        {
            // The enum member's name is written into ORDER BY as is, so it must be text SQL Server
            // accepts after a column there. Enum.GetName returns null for an undefined value,
            // which formats as empty and leaves the default ascending order.
            string sql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [EventId] {0} )AS Row, * from aspnet_WebEvent_Events
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(H.Database.SortOrder), sort));
            using (SqlDataAccess da = new DA())
            {
                // The window bounds go in as parameters; only the sort direction is formatted into
                // the SQL text.
                return da.ExecuteDataSet(sql, da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Reads the DA property, so an object that never touched the database builds a helper here
        /// just to dispose it.
        /// </summary>
        public void Dispose()
        {
            this.DA.Dispose();
        }

        #endregion
    }
}
