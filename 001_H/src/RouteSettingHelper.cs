/*
 * Reads route definitions from the database and registers each one with MVC routing. Each stored
 * defaults string is turned into a RouteValueDictionary. LoadDbRouteSetting calls
 * CreateRouteValueDictionary once per stored route, so the parsing rules below apply to every
 * route it adds.
 */
using System;
using System.Web.Routing;
using H;
using H.Models;
using System.Text.RegularExpressions;
using System.Web.Mvc;

namespace H
{
    /// <summary>
    /// 路由配置类
    /// </summary>
    public class RouteSettingHelper
    {
        /// <summary>
        /// 默认路由匹配正则
        /// </summary>
        public const string DEFAULTS_REGEXSTR = @"(\d|\w|_|-)*(\s*)=(\s*)(""?(\d|\w|_|-)*""?)";

        /// <summary>
        /// 添加数据库中的URL路由映射
        /// </summary>
        /// <param name="routes">系统级URL路由</param>
        public static void LoadDbRouteSetting(RouteCollection routes)
        {
            var rss = RouteSetting.Query(true).ToModels<RouteSetting>();

            foreach (var item in rss)
            {
                var rv = CreateRouteValueDictionary(item.Defaults);
                // Routes are registered in query order. When Defaults is empty, the route's
                // Defaults is set to null.
                routes.MapRoute(item.Name, item.Url).Defaults = rv;
            }
        }
        /// <summary>
        /// 匹配系统路由表获取匹配值
        /// </summary>
        ///<param name="sources">带包含路由名含路由参数</param>
        public static RouteValueDictionary CreateRouteValueDictionary(string sources)
        {
            if (string.IsNullOrEmpty(sources))
                return null;
            //值={0}
            var regex = new Regex(RouteSettingHelper.DEFAULTS_REGEXSTR);

            MatchCollection mc = regex.Matches(sources);
            var rv = new RouteValueDictionary();
            foreach (Match m in mc)
            {
                var key = string.Empty;
                var value = string.Empty;
                // Quotes are dropped and the text is split at the first '=', so controller =
                // "Home" becomes key controller and value Home.
                var tmp = m.Value.Replace("\"", "");
                int pos = tmp.IndexOf("=");
                // The pattern allows an empty key, so a match that starts with '=' leaves key as
                // an empty string.
                if (pos >= 1)
                {
                    key = tmp.Substring(0, pos).Trim();
                    value = tmp.Substring(pos + 1, tmp.Length - pos - 1).Trim();
                }
                // Add throws if the same key appears twice in one defaults string.
                rv.Add(key, value);
            }
            return rv;
        }
    }
}
