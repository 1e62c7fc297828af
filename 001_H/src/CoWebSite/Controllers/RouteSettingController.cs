/*
 * Lets signed-in users manage RouteSetting rows, which are stored route rules, and rebuild the
 * application's route table from them. Index lists every row. Create, Edit, Remove and ChangEnable
 * each change one row, then return to Index on success or render their own view on failure. In
 * this controller only Load touches the route table: it empties the table through
 * MvcApplication.ClearRoutes and fills it again through MvcApplication.RegisterRoutes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using H.Models;

namespace H.CoWebSite.Controllers
{
    /// <summary>
    /// 路由规则控制器
    /// </summary>
    public class RouteSettingController : Controller
    {
        #region 加载路由 (Load)
        /// <summary>
        /// 加载路由
        /// </summary>
        [Authorize]
        public ActionResult Load()
        {
            try{
                // Clearing first means the rebuilt table holds only what RegisterRoutes adds now;
                // if either call throws, the Load view is rendered instead of the redirect.
                MvcApplication.ClearRoutes();
                MvcApplication.RegisterRoutes();
                return RedirectToAction("Index");
            }catch {
                return View();
            }
        }
        #endregion

        #region 地图路由列表 (Index)
        /// <summary>
        /// 地图路由列表
        /// </summary>
        [Authorize]
        public ActionResult Index()
        {
            // Every stored rule is listed, whether enabled or not.
            RouteSetting[] rss = RouteSetting.Query().ToModels<RouteSetting>();
            return View(rss);
        }
        #endregion

        #region 创建路由 (Create)

        /// <summary>
        /// 创建路由
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult Create()
        {
            RouteSetting rs = new RouteSetting();
            return View(rs);
        }
        /// <summary>
        /// 创建路由
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Create(FormCollection collection)
        {
            using (RouteSetting rs = new RouteSetting())
            {
                rs.Name = collection["name"];
                rs.Url = collection["Url"];
                rs.Defaults = collection["Defaults"];
                rs.Constraints = collection["Constraints"];
                rs.Description = collection["Description"];
                // Convert.ToByte, ToBoolean and ToInt32 turn a missing field into 0, false and 0;
                // text they cannot parse throws FormatException.
                rs.State = Convert.ToByte(collection["State"]);
                rs.Enable = Convert.ToBoolean(collection["Enable"]);
                rs.Sequence = Convert.ToInt32(collection["Sequence"]);
                rs.Namespaces = collection["Namespaces"];
                rs.EditTime = DateTime.Now;
                // On failure View() renders without a model.
                if (rs.Insert())
                    return RedirectToAction("Index");
                else
                    return View();
            }
        }
        #endregion

        #region 修改路由 (Edit)
        /// <summary>
        /// 修改路由
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult Edit(int? id)
        {
            // Without an id there is nothing to load, so the list is shown instead.
            if (id == null)
                return RedirectToAction("Index");
            RouteSetting rs = RouteSetting.Reader(id.Value).ToModel<RouteSetting>();
            return View(rs);
        }
        /// <summary>
        /// 修改路由
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Edit(FormCollection collection)
        {
            using (RouteSetting rs = new RouteSetting())
            {
                // The row to update is chosen by the posted ID; int.Parse throws when it is
                // missing or not a number, before anything is saved.
                rs.ID = int.Parse(collection["ID"]);
                rs.Name = collection["name"];
                rs.Url = collection["Url"];
                rs.Defaults = collection["Defaults"];
                rs.Constraints = collection["Constraints"];
                rs.Description = collection["Description"];
                rs.State = Convert.ToByte(collection["State"]);
                rs.Enable = Convert.ToBoolean(collection["Enable"]);
                rs.Sequence = Convert.ToInt32(collection["Sequence"]);
                rs.Namespaces = collection["Namespaces"];
                // EditTime is set to the server clock on every save, the same as in Create.
                rs.EditTime = DateTime.Now;
                if (rs.Edit())
                    return RedirectToAction("Index");
                else
                    return View();
            }
        }
        #endregion        

        #region 删除路由 (Remove)
        /// <summary>
        /// 删除路由
        /// </summary>
        [Authorize]
        public ActionResult Remove(int? id)
        {
            // A missing id and a successful removal both lead back to Index; only a failed removal
            // renders the Remove view.
            if (id == null)
                return RedirectToAction("Index");
            if (RouteSetting.Remove(id.Value))
                return RedirectToAction("Index");
            else
                return View();
        }

        #endregion

        #region 改变路由启用状态 (ChangEnable)
        /// <summary>
        /// 改变路由启用状态
        /// </summary>
        [Authorize]
        public ActionResult ChangEnable(int? id, bool enable)
        {
            if (id == null)
                return RedirectToAction("Index");
            // enable is the route's current state, so its opposite is stored: a request with
            // enable=true turns the route off.
            if (RouteSetting.ChangEnable(id.Value, !enable))
                return RedirectToAction("Index");
            else
                return View();
        }
        #endregion
    }
}
