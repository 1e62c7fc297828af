/*
 * Adds a RouteCollection extension that hands route loading to RouteSettingHelper, and a PagedList
 * subclass that carries a route name with each page of results.
 */
using System.Web.Mvc;
using System.Web;
using System.Web.Routing;
using System.Web.Security;
using System.Linq;
using System.Collections.Generic;

using H.Models;



namespace H.CoWebSite
{
    public static class MvcExtensions
    {
        public static void LoadDbRouteSetting(this RouteCollection rc)
        {
            // Passes the collection through unchanged; RouteSettingHelper alone decides which
            // routes are added.
            RouteSettingHelper.LoadDbRouteSetting(rc);
        }


        public static string GetPageRouteName<T>(this MvcPaging.IPagedList<T> p)
        {
            return null;
        }
    }




    /// <summary>
    /// Each constructor only forwards to PagedList, so RouteName stays null until a caller sets it.
    /// </summary>
    public class MyPageList<T> : MvcPaging.PagedList<T>
    {
        public MyPageList(IEnumerable<T> source, int index, int pageSize) : base(source, index, pageSize) { }
        public MyPageList(IEnumerable<T> source, int index, int pageSize, int? totalCount) : base(source, index, pageSize, totalCount) { }
        public MyPageList(IQueryable<T> source, int index, int pageSize) : base(source, index, pageSize) { }
        public MyPageList(IQueryable<T> source, int index, int pageSize, int? totalCount) : base(source, index, pageSize, totalCount) { }
        
        /// <summary>Use for Generate Route Link</summary>
        public string RouteName { get; set; }
    }
}
