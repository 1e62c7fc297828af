/*
 * Typed view page for the file browser; its model is the FckItemInfo list built by
 * FckEditorController.Browser.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MvcFckEditor.Models;
using MvcFckEditor.Components;
using System.Collections.Generic;

namespace MvcFckEditor.Views.FckEditor
{
    public class Browser : ViewPage<List<FckItemInfo>>
    {
    }
}
