/*
 * Lets signed-in users list and change DbAppSetting rows. Index shows every row; the GET Edit
 * loads one row by id. The POST Edit rebuilds the object from the posted ID, calls Reader on it,
 * and then overwrites only Value, Description and EditTime before saving. On success each action
 * returns to Index; otherwise it renders its own view.
 */
using System;
using System.Web;
using System.Web.Mvc;
using H.Models;
namespace H.CoWebSite.Controllers
{
	public class DbAppSettingController : Controller
	{
		[Authorize]
		public ActionResult Index()
		{
			var dbApp = DbAppSetting.Query().ToModels<DbAppSetting>();
			return View(dbApp);
		}

		[Authorize]
		public ActionResult Load()
		{
			try
			{
				return RedirectToAction("Index");
			}
			catch
			{
				return View();
			}
		}

		[Authorize, AcceptVerbs(HttpVerbs.Get)]
		public ActionResult Edit(int? id)
		{
			if (!id.HasValue) return RedirectToAction("Index");
			var app = DbAppSetting.Reader(id.Value).ToModel<DbAppSetting>();

			return View(app);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Post)]
		public ActionResult Edit(FormCollection collection)
		{
			using (var app = new DbAppSetting())
			{
				// int.Parse throws when the posted ID is missing or is not a whole number.
				app.ID = int.Parse(collection["ID"]);
				// Reader runs after ID is set and before the form values are copied, so the posted
				// values are what remain on the object.
				app.Reader();

				app.Value = collection["Value"];
				app.Description = collection["Description"];
				app.EditTime = DateTime.Now;
				if (app.Edit()) return RedirectToAction("Index");
				return View();
			}
		}

	}
}
