/*
 * Serves the signed-in back office for content items. ManagerList pages the CMS rows of one menu
 * type. Create and Edit save an item and then send the browser to EditResourcesList, where files
 * are uploaded into a folder named after the item's ID and recorded as Resources rows.
 * EditImagePath lists the jpg files in that same folder, and BeginEditImagePath stores the chosen
 * path and returns to the list. The menu type ID is carried through every redirect so each screen
 * can link back to the right list, and every action builds the upload folder from the same
 * DbAppSetting key.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MvcPaging;
using H.Database;
using H.Models;

namespace H.CoWebSite.Controllers
{
    /// <summary>
    /// 内容管理控制器
    /// </summary>
    public class CMSManagerController : Controller
    {
        #region 内容管理列表 (ManagerList)
        /// <summary>
        /// 内容管理列表
        /// </summary>
        [Authorize]
        public ActionResult ManagerList(int? mvcSettingTypeID, int? page)
        {
            // When routing gave no type ID, the query string is tried; if it is absent there too
            // the ID becomes 0, which the next check treats as unset.
            if (mvcSettingTypeID == null)
                mvcSettingTypeID = Request.QueryString["mvcSettingTypeID"] != null ? Convert.ToInt32(Request.QueryString["mvcSettingTypeID"]) : 0;

            // Zero or negative means no type was chosen, so the list falls back to the ID of the
            // menu returned by MvcSetting.GetFirstMenu.
            if (mvcSettingTypeID <= 0)
                mvcSettingTypeID = MvcSetting.GetFirstMenu().ToModel<MvcSetting>().ID;

            // A non-empty query value under this key wins over whatever the steps above settled
            // on, including the first-menu fallback.
            mvcSettingTypeID = String.IsNullOrEmpty(Request.QueryString["MvcSettingTypeID"]) ? mvcSettingTypeID : Convert.ToInt32(Request.QueryString["MvcSettingTypeID"]);
            int pageIndex = page.HasValue ? page.Value : 1;
            // Page numbers below 1 are clamped so the row offset below never goes negative.
            if (pageIndex < 1) pageIndex = 1;
            int pageSize = 10;
            // The query takes a 1-based start row: page 3 with pageSize 10 starts at (3-1)*10+1 =
            // 21 and asks for 10 rows in descending order.
            CMS[] cmss = CMS.ThenCMSTypeApartPageQuery((pageIndex - 1) * pageSize + 1, pageSize, SortOrder.Desc, mvcSettingTypeID.Value).ToModels<CMS>();
            ViewData["webpage_title"] = MvcSetting.GetName(mvcSettingTypeID.Value);
            // ToModels may yield null when no rows come back; an empty array keeps ToPagedList
            // working and lets the view render an empty page.
            if (cmss == null) cmss = new CMS[0];
            // The pager gets its page count from the total returned by ThenCMSTypeCount, not from
            // the length of this page.
            return View(cmss.ToPagedList(pageIndex, pageSize, CMS.ThenCMSTypeCount(mvcSettingTypeID.Value)));
        }
        #endregion

        #region 删除 (Remove)
        /// <summary>
        /// 删除
        /// </summary>
        [Authorize]
        public ActionResult Remove()
        {
            // A missing cmsid becomes Guid.Empty; a value that is not a GUID makes the Guid
            // constructor throw.
            Guid cmsID = Request.QueryString["cmsid"] != null ? new Guid(Request.QueryString["cmsid"]) : Guid.Empty;
            // The type ID is read before the delete because the redirect needs it and the row is
            // gone afterwards.
            var mvcSettingTypeID = CMS.Reader(cmsID).ToModel<CMS>().MvcSettingTypeID;
            if (DA.ThenPropertiesNameAndValueIsRemove<CMS>(new { ID = cmsID }))
                return RedirectToAction("ManagerList", new { mvcSettingTypeID = mvcSettingTypeID });
            else
                return Content("删除失败！");
        }
        #endregion

        #region 添加内容 (Create)
        /// <summary>
        /// 添加内容
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        [ValidateInput(false)]
        public ActionResult Create()
        {
            // The optional type ID preselects the category on the blank item; this GUID only fills
            // the form, because the POST action generates its own.
            var mvcSettingTypeID = Request.QueryString["mvcSettingTypeID"] == null ? null : (int?)Convert.ToInt32(Request.QueryString["mvcSettingTypeID"]);
            ViewData.Model = new CMS { ID = Guid.NewGuid(), Content = string.Empty, MvcSettingTypeID = mvcSettingTypeID };
            return View();
        }
        /// <summary>
        /// 添加内容
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ActionResult Create(FormCollection collection)
        {
            bool bl = false;
            Guid id;
            int? mvcSettingTypeID = 0;
            using (CMS cms = new CMS())
            {
                // The new GUID is also kept in id so the redirect can send the browser to this
                // item's resource page.
                cms.ID = id = Guid.NewGuid();
                cms.Title = collection["Title"];
                // Convert.ToInt32 returns 0 for a missing field and throws on non-numeric text;
                // the value is copied out so the redirect can use it after the using block.
                cms.MvcSettingTypeID = mvcSettingTypeID = Convert.ToInt32(collection["MvcSettingTypeID"]);
                cms.SourceTypeID = Convert.ToInt32(collection["SourceTypeID"]);
                cms.Overview = collection["Overview"];
                cms.Content = collection["Content"];
                cms.KeyWord = collection["KeyWord"];
                // ReleaseData and EditTime both take the server clock at the moment of saving.
                cms.ReleaseData = DateTime.Now;
                cms.EditTime = DateTime.Now;
                // CMS.Insert leaves [ID] out; store the id that EditResourcesList is given.
                bl = cms.DA.ThenPropertiesNameAndValueExecuteIsInsert<CMS>(new { cms.ID, cms.MvcSettingTypeID, cms.SourceTypeID, cms.Title, cms.Overview, cms.Author, cms.ReleaseData, cms.KeyWord, cms.Content, cms.EditTime });
            }
            // On success the next step is uploading files for the new item, addressed by its ID.
            if (bl)
                return RedirectToAction("EditResourcesList", new { cmsid = id, mvcSettingTypeID = mvcSettingTypeID });
            else
                return Content("添加失败！");
        }
        #endregion

        #region 修改文章 (Edit)
        /// <summary>
        /// 修改文章
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        [ValidateInput(false)]
        public ActionResult Edit(Guid cmsID)
        {
            var entity = new CMS();
            entity.ID = cmsID;
            entity.Reader();
            return View(entity);
        }
        /// <summary>
        /// 修改文章
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        [ActionName("Edit")]
        public ActionResult BeginEdit(Guid cmsID, FormCollection collection)
        {
            bool bl = false;
            int? mvcSettingTypeID = 0;
            using (CMS cms = new CMS())
            {
                cms.ID = cmsID;
                // Reader is called before the form values are assigned, so the posted fields are
                // the ones left on the entity when Edit runs.
                cms.Reader();
                cms.Title = collection["Title"];
                cms.MvcSettingTypeID = mvcSettingTypeID = Convert.ToInt32(collection["MvcSettingTypeID"]);
                cms.SourceTypeID = Convert.ToInt32(collection["SourceTypeID"]);
                cms.Overview = collection["Overview"];
                cms.Content = collection["Content"];
                cms.KeyWord = collection["KeyWord"];
                // ReleaseData is reset to now on every edit, just like EditTime.
                cms.ReleaseData = DateTime.Now;
                cms.EditTime = DateTime.Now;
                bl = cms.Edit();
            }
            if (bl)
                return RedirectToAction("EditResourcesList", new { cmsid = cmsID, mvcSettingTypeID = mvcSettingTypeID });
            else
                return Content("修改失败！");
        }
        #endregion

        #region 编辑文章图片 (EditImagePath)
        /// <summary>
        /// 编辑文章图片
        /// </summary>
        /// <param name="cmsid">内容ID</param>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        [ValidateInput(false)]
        public ActionResult EditImagePath(Guid cmsid)
        {
            var imgPath = DbAppSetting.GetValue(DbAppSetting.KEY_UPLOADDIRECTORY);
            // IndexOf starting at the last index inspects only the final character, so a trailing
            // slash is added once: '/upload' becomes '/upload/' and '/upload/' stays unchanged.
            if (imgPath.IndexOf('/', imgPath.Length - 1) == -1) imgPath += "/";
            // The item's GUID names its own folder, the same folder BeginEditResourcesList uploads
            // into.
            imgPath += cmsid + "/"; //VirtualPath
            // The jpg files found there go to the view as the choices for the item's image.
            ViewData["jpg"] = UploadFile.GetDirectoryIsFilesTheVirtualDirectory(HttpContext, imgPath, "jpg");
            var entity = new CMS();
            entity.ID = cmsid;
            entity.Reader();
            return View(entity);
        }
        /// <summary>
        /// 编辑文章图片
        /// </summary>
        /// <param name="cmsID">内容ID</param>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult BeginEditImagePath(Guid cmsID, string imagePath)
        {
            bool bl = false;
            int? mvcSettingTypeID = 0;
            using (var entity = new CMS())
            {
                entity.ID = cmsID;
                // Reader runs before ImagePath and EditTime are replaced, and the type ID taken
                // from the loaded entity drives the redirect.
                entity.Reader();
                mvcSettingTypeID = entity.MvcSettingTypeID;
                entity.ImagePath = imagePath;
                entity.EditTime = DateTime.Now;
                bl = entity.Edit();
            }
            // The page query value is trimmed and parsed so the list reopens on the page the user
            // came from; an absent or empty value means page 1.
            if (bl)
                return RedirectToAction("ManagerList", new { mvcSettingTypeID = mvcSettingTypeID, page = string.IsNullOrEmpty(Request.QueryString["page"]) ? 1 : Convert.ToInt32(Request.QueryString["page"].Trim()) });
            else
                return Content("修改失败！");
        }
        #endregion

        #region 编辑文章资源 (EditResourcesList)
        /// <summary>
        /// 编辑文章资源
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        [ValidateInput(false)]
        public ActionResult EditResourcesList(Guid cmsid, int mvcSettingTypeID, int? page)
        {
            // Lists the jpg files already in the item's upload folder for the view, alongside the
            // resource rows.
            ViewData["jpg"] = UploadFile.GetDirectoryIsFilesTheLoadFileType(HttpContext, DbAppSetting.GetValue(DbAppSetting.KEY_UPLOADDIRECTORY) + "/" + cmsid.ToString(), "jpg");
            var entity = new Resources();
            entity.CMSID = cmsid;
            int pageIndex = page.HasValue ? page.Value : 1;
            if (pageIndex < 1) pageIndex = 1;
            int pageSize = 10;
            // Uses the same 1-based paging as ManagerList but only counts this item's resources,
            // so page 2 starts at row 11.
            Resources[] resources = Resources.ApartPageQuery((pageIndex - 1) * pageSize + 1, pageSize, SortOrder.Desc, cmsid).ToModels<Resources>();

            // The type ID goes to the view so its links can return to the right content list.
            ViewData["mvcSettingTypeID"] = mvcSettingTypeID;
            if (resources == null)
            {
                resources = new Resources[0];
            }
            return View(resources.ToPagedList(pageIndex, pageSize, Resources.ThenCMSIDIsQueryCount(cmsid)));
        }
        /// <summary>
        /// 编辑文章资源
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        [ActionName("EditResourcesList")]
        public ActionResult BeginEditResourcesList(FormCollection collection)
        {
            Guid cmsid = new Guid(collection["cmsid"]);
            bool bl = false;
            // TrimEnd strips trailing slashes before one is added, so '/upload/' and '/upload'
            // both lead to the same per-item folder.
            string path = DbAppSetting.GetValue(DbAppSetting.KEY_UPLOADDIRECTORY).TrimEnd('/') + "/" + cmsid.ToString();

            bool isFileAutoNumber = false;
            // TryParse leaves false when the setting is missing or is neither 'true' nor 'false',
            // so auto-numbering stays off unless the setting enables it.
            bool.TryParse(DbAppSetting.GetValue(DbAppSetting.KEY_FILEAUTONUMBER), out isFileAutoNumber);
            // The '*' argument accepts any file type; the returned array describes what UploadFile
            // saved into the item's folder.
            var files = UploadFile.UploadFiles(HttpContext, path, isFileAutoNumber, "*");
            ViewData["jpg"] = files;
            // When nothing was uploaded there is nothing to record, so the list is shown again and
            // the database is left alone.
            if (!(files.Length > 0))
                return RedirectToAction("EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = int.Parse(collection["mvcSettingTypeID"]) });

            using (CMS dbentity = new CMS())
            {
                var resource = new Resources();
                resource.CMSID = cmsid;
                resource.Title = collection["Title"];
                // Only the first uploaded file becomes a Resources row, even when several were
                // saved.
                if (files[0] != null)
                {
                    // The row keeps the file's virtual directory plus name, and its length in
                    // bytes.
                    resource.Path = files[0].VirtualDirectory + files[0].Name;
                    resource.ContentLength = files[0].Length;
                    resource.Description = collection["Description"];
                    resource.EditTime = DateTime.Now;
                    // New resources always start with State 0.
                    resource.State = 0;
                    bl = resource.Insert();
                }
                else
                    return RedirectToAction("EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = int.Parse(collection["mvcSettingTypeID"]) });
            }
            if (bl)
                return RedirectToAction("EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = int.Parse(collection["mvcSettingTypeID"]) });
            else
                return Content("修改失败！");
        }
        #endregion

        #region 删除编辑文章资源 (RemoveResources)
        /// <summary>
        /// 删除编辑文章资源
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult RemoveResources(Guid id, Guid cmsID, int mvcSettingTypeID)
        {
            // The return value of Resources.Remove is not checked; the browser goes back to the
            // list either way.
            Resources.Remove(id);//Remove
            return RedirectToAction("EditResourcesList", new { cmsid = cmsID, mvcSettingTypeID = mvcSettingTypeID });
        }
        #endregion

        #region 编辑文章资源信息 (EditResourcesInfo)
        /// <summary>
        /// 编辑文章资源信息
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult EditResourcesInfo(Guid id, int mvcSettingTypeID)
        {
            // The type ID travels through ViewData so the form can post it back for the redirect.
            ViewData["mvcSettingTypeID"] = mvcSettingTypeID;
            return View(Resources.Reader(id).ToModel<Resources>());
        }
        /// <summary>
        /// 编辑文章资源信息
        /// </summary>
        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult EditResourcesInfo(FormCollection collection)
        {
            Guid id = new Guid(collection["id"]);
            Guid cmsid = new Guid(collection["cmsid"]);
            // int.Parse throws when the form lacks mvcSettingTypeID or holds text that is not a
            // number, before anything is read or saved.
            int mvcSettingTypeID = int.Parse(collection["mvcSettingTypeID"]);
            bool bl = false;
            using (var resource = new Resources())
            {
                resource.ID = id;
                // Reader is called before Title, Description and EditTime are assigned, so those
                // posted values are what Edit saves.
                resource.Reader();
                resource.Title = collection["Title"];
                resource.Description = collection["Description"];
                resource.EditTime = DateTime.Now;
                bl = resource.Edit();
            }
            if (bl)
                return RedirectToAction("EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = mvcSettingTypeID });
            else
                return RedirectToAction("EditResourcesList", new { id = id, mvcSettingTypeID = mvcSettingTypeID });
        }
        #endregion

    }
}
