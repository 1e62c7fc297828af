/*
 * Serves the public site's content pages over ASP.NET MVC. Each menu-driven action takes a setting
 * type ID and asks MvcSetting for the view and master page of that type. It then loads CMS
 * articles of that type through the paged query and renders them. The list actions follow one
 * recipe and differ only in their default page size: they turn a 1-based page number into a
 * 1-based starting row, fetch that slice, and wrap it in a paged list together with the type's
 * total count. The article actions attach the article's Resources in ViewData, and the menu-driven
 * pages also store the current and root menu sequence for the navigation.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

using H.Models;
using H.Database;
using MvcPaging;
using MvcFckEditor;

namespace H.CoWebSite.Controllers
{
    /// <summary>
    /// 网站首页
    /// </summary>
    public class CMSController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 页面跳转(不带数据)
        /// </summary>
        /// <returns></returns>
        public ActionResult RedirectToPage(int mvcSettingTypeID)
        {
            // The view and master names come from the setting row for this type, so one action can
            // render whichever template the menu configuration points at.
            return View(MvcSetting.GetViewName(mvcSettingTypeID), MvcSetting.GetMasterName(mvcSettingTypeID));
        }

        /// <summary>
        /// 页面跳转(不带数据)
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="masterName"></param>
        /// <returns></returns>
        [ActionName("RedirectToView")]
        public ActionResult RedirectToPage(string viewName, string masterName)
        {
            // Routed under the action name RedirectToView, which keeps it apart from the int
            // overload. The view and master names are passed to View exactly as the request
            // supplies them.
            return View(viewName, masterName);
        }

        /// <summary>
        /// 文章内容页
        /// </summary>
        /// <returns></returns>
        public ActionResult ViewToPage(int mvcSettingTypeID)
        {
            // The root sequence keeps only the top-level part of the menu key, with two digits per
            // level. For a menu sequence of 1010 it yields 10.
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);

            // A start index of 1 and a size of 1 take only the first article of this type in
            // descending order, so the page shows a single article.
            CMS cms = CMS.ThenCMSTypeApartPageQuery(1, 1, SortOrder.Desc, mvcSettingTypeID).ToModel<CMS>();
            // When no article exists yet, an empty CMS tied to the type is rendered, so the view
            // still gets a model.
            if (cms == null)
                cms = new CMS(mvcSettingTypeID);
            else
            {
                // Resources are attached only when the query returns rows. They form a single page
                // whose total is the article's resource count, so views reading
                // ViewData["Resources"] must cope with it being absent.
                Resources[] resources = Resources.ThenCMSIDIsQuery(cms.ID).ToModels<Resources>();
                if (resources != null)
                {
                    ViewData["Resources"] = resources.ToPagedList(1, Resources.ThenCMSIDIsQueryCount(cms.ID));
                }
            }

            return View(MvcSetting.GetViewName(mvcSettingTypeID), MvcSetting.GetMasterName(mvcSettingTypeID), cms);
        }

        /// <summary>
        /// 10条一页的列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult ListViewToPage10(int mvcSettingTypeID, int? pageSize, int? page)
        {
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);

            // The setting row supplies the page title and the view and master names used in the
            // final View call.
            MvcSetting mvcSetting = MvcSetting.Reader(mvcSettingTypeID).ToModel<MvcSetting>();
            ViewData["webpage_title"] = string.IsNullOrEmpty(mvcSetting.Name) ? string.Empty : mvcSetting.Name;
            // A missing page number, or one below 1, falls back to page 1.
            int rootCurrentPage = page.HasValue ? page.Value : 1;
            if (rootCurrentPage < 1)
                rootCurrentPage = 1;
            // A pageSize value from the request overrides this action's default of 10.
            int rootPageSize = pageSize.HasValue ? pageSize.Value : 10;
            // The type's total row count goes into the paged list, so the page count is worked out
            // from all articles and not only from the fetched slice.
            int rootModelCount = Convert.ToInt32(CMS.ThenCMSTypeCount(mvcSettingTypeID));
            // The query takes a 1-based start row. Page 3 with size 10 starts at (3 - 1) * 10 + 1
            // = 21 and reads rows 21 to 30.
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((rootCurrentPage - 1) * rootPageSize + 1, rootPageSize, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            // A null result is replaced by an empty array, so the paged list and the view always
            // get a collection.
            if (cmss == null)
                cmss = new CMS[] { };
            IPagedList pagedList = cmss.ToPagedList(rootCurrentPage, rootPageSize, rootModelCount);
            return View(mvcSetting.ViewName, mvcSetting.MasterName, pagedList);
        }

        /// <summary>
        /// 6条一页的列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult ListViewToPage6(int mvcSettingTypeID, int? pageSize, int? page)
        {
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);

            MvcSetting mvcSetting = MvcSetting.Reader(mvcSettingTypeID).ToModel<MvcSetting>();
            ViewData["webpage_title"] = string.IsNullOrEmpty(mvcSetting.Name) ? string.Empty : mvcSetting.Name;
            int rootCurrentPage = page.HasValue ? page.Value : 1;
            if (rootCurrentPage < 1)
                rootCurrentPage = 1;
            // Default size 6, so page 2 starts at row (2 - 1) * 6 + 1 = 7.
            int rootPageSize = pageSize.HasValue ? pageSize.Value : 6;
            int rootModelCount = Convert.ToInt32(CMS.ThenCMSTypeCount(mvcSettingTypeID));
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((rootCurrentPage - 1) * rootPageSize + 1, rootPageSize, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            if (cmss == null)
                cmss = new CMS[] { };
            IPagedList pagedList = cmss.ToPagedList(rootCurrentPage, rootPageSize, rootModelCount);

            return View(mvcSetting.ViewName, mvcSetting.MasterName, pagedList);
        }

        /// <summary>
        /// 9条一页的列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult ListViewToPage9(int mvcSettingTypeID, int? pageSize, int? page)
        {
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);


            MvcSetting mvcSetting = MvcSetting.Reader(mvcSettingTypeID).ToModel<MvcSetting>();
            ViewData["webpage_title"] = string.IsNullOrEmpty(mvcSetting.Name) ? string.Empty : mvcSetting.Name;
            int rootCurrentPage = page.HasValue ? page.Value : 1;
            if (rootCurrentPage < 1)
                rootCurrentPage = 1;

            // Default size 9, so page 2 starts at row 10.
            int rootPageSize = pageSize.HasValue ? pageSize.Value : 9;

            int rootModelCount = Convert.ToInt32(CMS.ThenCMSTypeCount(mvcSettingTypeID));
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((rootCurrentPage - 1) * rootPageSize + 1, rootPageSize, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            if (cmss == null)
                cmss = new CMS[] { };
            IPagedList pagedList = cmss.ToPagedList(rootCurrentPage, rootPageSize, rootModelCount);

            return View(mvcSetting.ViewName, mvcSetting.MasterName, pagedList);
        }

        /// <summary>
        /// 12条一页的列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult ListViewToPage12(int mvcSettingTypeID, int? pageSize, int? page)
        {
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);

            MvcSetting mvcSetting = MvcSetting.Reader(mvcSettingTypeID).ToModel<MvcSetting>();
            ViewData["webpage_title"] = string.IsNullOrEmpty(mvcSetting.Name) ? string.Empty : mvcSetting.Name;
            int rootCurrentPage = page.HasValue ? page.Value : 1;
            if (rootCurrentPage < 1)
                rootCurrentPage = 1;
            // Default size 12, so page 2 starts at row 13.
            int rootPageSize = pageSize.HasValue ? pageSize.Value : 12;
            int rootModelCount = Convert.ToInt32(CMS.ThenCMSTypeCount(mvcSettingTypeID));
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((rootCurrentPage - 1) * rootPageSize + 1, rootPageSize, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            if (cmss == null)
                cmss = new CMS[] { };
            IPagedList pagedList = cmss.ToPagedList(rootCurrentPage, rootPageSize, rootModelCount);

            return View(mvcSetting.ViewName, mvcSetting.MasterName, pagedList);
        }

        /// <summary>
        /// 15条一页的列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult ListViewToPage15(int mvcSettingTypeID, int? pageSize, int? page)
        {
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);

            MvcSetting mvcSetting = MvcSetting.Reader(mvcSettingTypeID).ToModel<MvcSetting>();
            ViewData["webpage_title"] = string.IsNullOrEmpty(mvcSetting.Name) ? string.Empty : mvcSetting.Name;
            int rootCurrentPage = page.HasValue ? page.Value : 1;
            if (rootCurrentPage < 1)
                rootCurrentPage = 1;
            // Default size 15, so page 2 starts at row 16.
            int rootPageSize = pageSize.HasValue ? pageSize.Value : 15;
            int rootModelCount = Convert.ToInt32(CMS.ThenCMSTypeCount(mvcSettingTypeID));
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((rootCurrentPage - 1) * rootPageSize + 1, rootPageSize, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            if (cmss == null)
                cmss = new CMS[] { };
            IPagedList pagedList = cmss.ToPagedList(rootCurrentPage, rootPageSize, rootModelCount);

            return View(mvcSetting.ViewName, mvcSetting.MasterName, pagedList);
        }

        /// <summary>
        /// 20条一页的列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult ListViewToPage20(int mvcSettingTypeID, int? pageSize, int? page)
        {
            ViewData["rootMvcMenuSequence"] = KeyNumberHelper.GetRootKeyNumber(2, MvcSetting.GetMenuSequence(mvcSettingTypeID));
            ViewData["currentMvcMenuSequence"] = MvcSetting.GetMenuSequence(mvcSettingTypeID);

            MvcSetting mvcSetting = MvcSetting.Reader(mvcSettingTypeID).ToModel<MvcSetting>();
            ViewData["webpage_title"] = string.IsNullOrEmpty(mvcSetting.Name) ? string.Empty : mvcSetting.Name;
            int rootCurrentPage = page.HasValue ? page.Value : 1;
            if (rootCurrentPage < 1)
                rootCurrentPage = 1;
            // Default size 20, so page 2 starts at row 21.
            int rootPageSize = pageSize.HasValue ? pageSize.Value : 20;
            int rootModelCount = Convert.ToInt32(CMS.ThenCMSTypeCount(mvcSettingTypeID));
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((rootCurrentPage - 1) * rootPageSize + 1, rootPageSize, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            if (cmss == null)
                cmss = new CMS[] { };
            IPagedList pagedList = cmss.ToPagedList(rootCurrentPage, rootPageSize, rootModelCount);

            return View(mvcSetting.ViewName, mvcSetting.MasterName, pagedList);
        }

        /// <summary>
        /// 查看详细页
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult Details(Guid id)
        {
            // The article is read by its Guid key, and its resources are then loaded the same way
            // as in ViewToPage.
            CMS cms = CMS.Reader(id).ToModel<CMS>();
            Resources[] resources = Resources.ThenCMSIDIsQuery(cms.ID).ToModels<Resources>();
            if (resources != null)
            {
                ViewData["Resources"] = resources.ToPagedList(1, Resources.ThenCMSIDIsQueryCount(cms.ID));
            }

            return View(cms);
        }

        /// <summary>
        /// 首页列表
        /// </summary>
        /// <returns></returns>
        public ActionResult UC_CMSList(int startIndex, int size, int mvcSettingTypeID)
        {
            // Unlike the list pages, the caller gives the raw 1-based start index and row count,
            // and no paging data is built. The bare array becomes the model, and a null result is
            // passed through unchanged.
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery(startIndex, size, SortOrder.Desc, mvcSettingTypeID).ToModels<CMS>();
            ViewData.Model = cmss;
            return View();
        }
    }
}
