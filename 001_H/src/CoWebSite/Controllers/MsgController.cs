/*
 * Serves the public message board and its admin side. Visitors page through approved messages,
 * post new messages that start unapproved, and open one message by id. Signed-in users page
 * through every message and post replies. A reply is stored as a new Msg row whose ParamentID
 * holds the answered message's ID. Replies are approved when stored, so they show in the public
 * list without review.
 */
using System;
using System.Web;
using System.Web.Mvc;
using H.Models;
using H.Database;
using MvcPaging;

namespace H.CoWebSite.Controllers
{
    public class MsgController : Controller
    {
        //
        // GET: /Msg/
        #region 会员留言列表。
        /// <summary>
        /// 会员留言列表。
        /// </summary>
        public ActionResult Index(int? page)
        {
            //paging
            var currentPageIndex = page.HasValue ? page.Value : 1;
            // Any page number below 1, including 0 or a negative value from the query string, is
            // treated as page 1.
            if (currentPageIndex < 1) currentPageIndex = 1;
            var pageSize = 10;
            var totalCount = Convert.ToInt32(Msg.ThenStateApartPageQueryCount(ExamineType.审核通过));
            // The start row is 1-based: page 3 with pageSize 10 gives (3-1)*10+1 = 21, so rows 21
            // to 30 are asked for. Only rows with ExamineType.审核通过 are counted and returned.
            var msg = Msg.ThenStateApartPageQuery((currentPageIndex - 1) * pageSize + 1, pageSize, SortOrder.desc, ExamineType.审核通过).ToModels<Msg>();
            // A null result becomes an empty array, so ToPagedList still builds a page that
            // carries the real total count.
            if (msg == null) msg = new Msg[0];

            var pagedList = msg.ToPagedList(currentPageIndex, pageSize, totalCount);
            return View(pagedList);
        }
        #endregion
        #region 发送留言主题
        /// <summary>
        /// 发送留言主题
        /// </summary>
        public ActionResult Send(FormCollection collection)
        {
            using (var m = new Msg())
            {
                m.ID = Guid.NewGuid();
                m.Title = collection["Title"];
                m.Author = collection["Author"];
                m.Content = collection["Content"];
                // Convert.ToInt32 gives 0 when the field is missing and throws FormatException for
                // non-numeric text.
                m.MsgTypeID = Convert.ToInt32(collection["MsgTypeID"]);
                m.ReleaseData = DateTime.Now;
                m.State = 0;
                // New posts start as ExamineType.未审核, so they stay out of the public Index list.
                m.Examine = Convert.ToByte(ExamineType.未审核);
                m.EditTime = DateTime.Now;
                // Guid.Empty marks a top-level message; a reply sets this to the ID of the message
                // it answers.
                m.ParamentID = Guid.Empty;
                m.Insert();
            }
            return RedirectToAction("Index");
        }
        #endregion

        #region 详细页面

        public ActionResult Details(Guid msgid)
        {
            return View(Msg.Reader(msgid).ToModel<Msg>());
        }

        #endregion


        #region 留言管理。
        /// <summary>
        /// 留言管理。
        /// </summary>
        [Authorize, AcceptVerbs(HttpVerbs.Get)]
        public ActionResult ManagerList(int? page)
        {
            //paging
            var currentPageIndex = page.HasValue ? page.Value : 1;
            if (currentPageIndex < 1) currentPageIndex = 1;
            var pageSize = 10;
            var totalCount = Convert.ToInt32(Msg.AllRowsCount());
            // Unlike Index, this uses the whole-table count and no examine filter, so unapproved
            // messages are listed too.
            var msg = Msg.ApartPageQuery((currentPageIndex - 1) * pageSize + 1, pageSize, SortOrder.desc).ToModels<Msg>();
            if (msg == null) msg = new Msg[0];

            var pagedList = msg.ToPagedList(currentPageIndex, pageSize, totalCount);
            return View(pagedList);
        }

        #endregion

        #region 留言回复

        /// <summary>
        /// 留言回复
        /// </summary>
        [Authorize, AcceptVerbs(HttpVerbs.Get)]
        public ActionResult Respond(Guid msgid)
        {
            return View(Msg.Reader(msgid).ToModel<Msg>());
        }

        /// <summary>
        /// 留言回复
        /// </summary>
        [Authorize, AcceptVerbs(HttpVerbs.Post), ActionName("Respond")]
        public ActionResult BeginRespond(FormCollection collection)
        {
            using (var m = new Msg())
            {
                // new Guid throws if the posted ID is missing or is not a valid GUID string, and
                // in that case nothing is inserted.
                m.ParamentID = new Guid(collection["ID"]);
                m.ID = Guid.NewGuid();
                m.Title = "管理员回复";
                m.Author = "管理员";
                m.Content = collection["Content"];
                m.MsgTypeID = Convert.ToInt32(collection["MsgTypeID"]);
                m.ReleaseData = DateTime.Now;
                m.State = 0;
                // Replies skip review and are stored already approved.
                m.Examine = Convert.ToByte(ExamineType.审核通过);
                m.EditTime = DateTime.Now;
                m.Insert();
            }
            return RedirectToAction("Index");
        }

        #endregion


    }
}
