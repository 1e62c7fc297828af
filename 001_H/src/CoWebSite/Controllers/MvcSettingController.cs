/*
 * Maintains MvcSetting rows. Each row pairs a key, type id and name with controller, action,
 * route, view and master names, an enabled flag and a menu sequence. Index lists the rows in the
 * order ThenMenuSequenceQuery returns them. Create and Edit each have a GET that shows the form
 * and a POST that copies every posted field onto a fresh object; Edit first sets ID and calls
 * Reader. Remove and ChangEnable act on one id, redirect to Index on success and otherwise render
 * their own view.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MvcPaging;
using H.Models;

namespace H.CoWebSite.Controllers
{
	public class MvcSettingController : Controller
	{
		[Authorize]
		public ActionResult Index()
		{
			var mvcSetting = MvcSetting.ThenMenuSequenceQuery().ToModels<MvcSetting>();
			return View(mvcSetting);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Get)]
		public ActionResult Create()
		{
			var mvcSetting = new MvcSetting();
			return View(mvcSetting);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Post)]
		public ActionResult Create(FormCollection collection)
		{
			using (var mvcSetting = new MvcSetting())
			{
				mvcSetting.KeyNumber = collection["KeyNumber"];
				// Convert.ToInt32 returns 0 for a missing (null) field and throws on text that is
				// not a number.
				mvcSetting.MTypeID = Convert.ToInt32(collection["MTypeID"]);
				mvcSetting.Name = collection["Name"];
				mvcSetting.ControllerName = collection["ControllerName"];
				mvcSetting.ActionName = collection["ActionName"];
				mvcSetting.RouteValues = collection["RouteValues"];
				mvcSetting.ViewName = collection["ViewName"];
				mvcSetting.MasterName = collection["MasterName"];
				mvcSetting.RouteName = collection["RouteName"];
				// Convert.ToBoolean gives false for null, accepts "true" or "false" in any case,
				// and throws on any other text.
				mvcSetting.Enable = Convert.ToBoolean(collection["Enable"]);
				mvcSetting.MenuSequence = collection["MenuSequence"];
				mvcSetting.EditTime = DateTime.Now;
				if (mvcSetting.Insert()) return RedirectToAction("Index");
				return View();
			}
		}

		[Authorize, AcceptVerbs(HttpVerbs.Get)]
		public ActionResult Edit(int? id)
		{
			if (!id.HasValue) return RedirectToAction("Index");
			var mvcSetting = MvcSetting.Reader(id.Value).ToModel<MvcSetting>();
			return View(mvcSetting);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Post)]
		public ActionResult Edit(FormCollection collection)
		{
			using (var mvcSetting = new MvcSetting())
			{
				// int.Parse throws when ID is absent or is not numeric. Reader is then called on
				// the object that now carries this ID.
				mvcSetting.ID = int.Parse(collection["ID"]);
				mvcSetting.Reader();

				mvcSetting.KeyNumber = collection["KeyNumber"];
				mvcSetting.MTypeID = Convert.ToInt32(collection["MTypeID"]);
				mvcSetting.Name = collection["Name"];
				mvcSetting.ControllerName = collection["ControllerName"];
				mvcSetting.ActionName = collection["ActionName"];
				mvcSetting.RouteValues = collection["RouteValues"];
				mvcSetting.ViewName = collection["ViewName"];
				mvcSetting.MasterName = collection["MasterName"];
				mvcSetting.RouteName = collection["RouteName"];
				mvcSetting.Enable = Convert.ToBoolean(collection["Enable"]);
				mvcSetting.MenuSequence = collection["MenuSequence"];
				// EditTime is always set to server time, whatever was posted.
				mvcSetting.EditTime = DateTime.Now;
				if (mvcSetting.Edit()) return RedirectToAction("Index");
				return View();
			}
		}

		[Authorize]
		public ActionResult Remove(int? id)
		{
			if (!id.HasValue) return RedirectToAction("Index");
			if (MvcSetting.Remove(id.Value)) return RedirectToAction("Index");
			return View();
		}

		[Authorize]
		public ActionResult ChangEnable(int? id, bool enable)
		{
			if (!id.HasValue) return RedirectToAction("Index");
			// The flag is negated: calling with enable=false passes true to ChangEnable.
			if (MvcSetting.ChangEnable(id.Value, !enable)) return RedirectToAction("Index");
			return View();
		}

	}
}
