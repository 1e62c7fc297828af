/*
 * Manages a tree of Dictionary entries for signed-in users. Index shows the children of one entry,
 * found by the parent's KeyNumber; with no id it starts at the top entry. Create and Edit each
 * have a GET that fills a form and a POST that writes the form back. Remove and ChangEnable act on
 * a single id. After a write the user goes back to Index with the parent id carried in the form or
 * query, as ID or fid, so the same list is shown again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using H.Models;

namespace H.CoWebSite.Controllers
{
	public class DictionaryController : Controller
	{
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

		[Authorize]
		public ActionResult Index(int? id)
		{
			// With no id, GetTopID supplies the entry whose children are listed.
			if (!id.HasValue) id = Dictionary.GetTopID();
			Dictionary father = Dictionary.Reader(id.Value).ToModel<Dictionary>();
			// Children are matched through the parent's KeyNumber rather than its numeric id.
			Dictionary[] children = Dictionary.ThenKeyNumberReaderChilds(father.KeyNumber).ToModels<Dictionary>();
			ViewData["father"] = father;
			return View(children);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Get)]
		public ActionResult Create(int? id)
		{
			if (!id.HasValue) id = Dictionary.GetTopID();
			Dictionary dictionary = Dictionary.Reader(id.Value).ToModel<Dictionary>();
			// The parent entry only prefills the form. Its name and description are cleared so the
			// new child starts blank but keeps fields such as KeyNumber.
			dictionary.Name = dictionary.Description = string.Empty;
			return View(dictionary);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Post)]
		public ActionResult Create(FormCollection collection)
		{
			using (var dictionary = new Dictionary())
			{
				dictionary.KeyNumber = collection["KeyNumber"];
				dictionary.Name = collection["Name"];
				// New entries always start with State 0.
				dictionary.State = 0;
				dictionary.Description = collection["Description"];
				dictionary.EditTime = DateTime.Now;
				// The form was built from the parent loaded in the GET Create, so ID here is the
				// parent's id and Index reopens that list.
				if (dictionary.Insert()) return RedirectToAction("Index", new { id = collection["ID"] });
				return View();
			}
		}

		[Authorize, AcceptVerbs(HttpVerbs.Get)]
		public ActionResult Edit(int? id, int? fid)
		{
			if (!id.HasValue) return RedirectToAction("Index");
			ViewData["fid"] = fid;
			var dictionary = Dictionary.Reader(id.Value).ToModel<Dictionary>();
			return View(dictionary);
		}

		[Authorize, AcceptVerbs(HttpVerbs.Post)]
		public ActionResult Edit(FormCollection collection)
		{
			using (var dictionary = new Dictionary())
			{
				dictionary.ID = Convert.ToInt32(collection["ID"]);
				dictionary.Reader();

				dictionary.KeyNumber = collection["KeyNumber"];
				dictionary.Name = collection["Name"];
				dictionary.Description = collection["Description"];
				dictionary.EditTime = DateTime.Now;
				// fid is the parent id that the GET Edit put into ViewData, and it is posted back
				// with the form.
				if (dictionary.Edit()) return RedirectToAction("Index", new { id = collection["fid"] });
				return View();
			}
		}

		[Authorize]
		public ActionResult Remove(int? id, int? fid)
		{
			// With no id, the Remove view is rendered instead of a redirect.
			if (!id.HasValue) return View();
			if (Dictionary.Remove(id.Value)) return RedirectToAction("Index", new { id = fid });
			return View();
		}

		[Authorize]
		public ActionResult ChangEnable(int? id, bool enable)
		{
			if (!id.HasValue) return RedirectToAction("Index");
			// The stored flag is set to the negation of the enable argument: enable=true leads to
			// ChangEnable(id, false).
			if (Dictionary.ChangEnable(id.Value, !enable)) return RedirectToAction("Index");
			return View();
		}

	}
}
