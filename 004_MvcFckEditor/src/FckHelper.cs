/*
 * Builds, on the server, a script block that creates an FCKeditor instance for a named field and
 * calls its Create method. The two short overloads read the initial content from ViewData under
 * that same name and pass it to the full overload. FckConfig carries the width, height, toolbar
 * and skin choices. Its defaults equal the values the generator treats as defaults, so an
 * untouched config emits only the name, the value and Create.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

/// <summary>
/// FckHelper 的摘要说明
/// </summary>
public static class HtmlHelperExtensions
{
    public static string FckEditor(this HtmlHelper html, string name, string value, FckConfig objFckConfig)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.Append("<script type=\"text/javascript\">\n");
        sb.Append("<!--\n");
        sb.Append("var oFCKeditor = new FCKeditor('" + name + "');\n");
        // Options are written only when they differ from the FckConfig defaults. The comparison is
        // an exact string match, so "300px" is written out while "300" is not.
        if (objFckConfig.Width != "100%")
        {
            sb.Append("oFCKeditor.Width = '" + objFckConfig.Width + "';\n");
        }
        if (objFckConfig.Height != "300")
        {
            sb.Append("oFCKeditor.Height = '" + objFckConfig.Height + "';\n");
        }
        if (objFckConfig.ToolbarSet == FckToolbarSet.Basic)
        {
            sb.Append("oFCKeditor.ToolbarSet = 'Basic';\n");
        }
        // Skin Default writes nothing. The other two skins point SkinPath at a folder under the
        // editor's BasePath.
        if (objFckConfig.Skin == FckSkin.Office2003)
        {
            sb.Append("oFCKeditor.Config['SkinPath'] = oFCKeditor.BasePath + 'editor/skins/office2003/';\n");
        }
        if (objFckConfig.Skin == FckSkin.Silver)
        {
            sb.Append("oFCKeditor.Config['SkinPath'] = oFCKeditor.BasePath + 'editor/skins/silver/';\n");
        }
        // JavaScriptStringEncode escapes quotes, backslashes and line breaks, so the content stays
        // one valid single-quoted literal.
        sb.Append("oFCKeditor.Value = '" + ConvertToJS(value) + "';\n");
        sb.Append("oFCKeditor.Create() ;\n");
        sb.Append("//-->\n");
        sb.Append("</script>\n");

        return sb.ToString();
    }

    private static string ConvertToJS(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value);
    }

    public static string FckEditor(this HtmlHelper html, string name)
    {
        // Convert.ToString turns a missing ViewData entry (null) into an empty string, so the
        // editor starts empty.
        return FckEditor(html, name, Convert.ToString(html.ViewData.Eval(name)), new FckConfig());
    }
    public static string FckEditor(this HtmlHelper html, string name, FckConfig objFckConfig)
    {
        return FckEditor(html, name, Convert.ToString(html.ViewData.Eval(name)), objFckConfig);
    }
}

/// <summary>
/// 编辑器相关配置
/// </summary>
public class FckConfig
{
    /// <summary>
    /// "100%" and the "300" below are the same constants FckEditor compares against. If one changes
    /// without the other, the default is written out explicitly.
    /// </summary>
    private string _width = "100%";
    /// <summary>
    /// 宽度
    /// </summary>
    public string Width
    {
        get { return _width; }
        set { _width = value; }
    }
    private string _height = "300";
    /// <summary>
    /// 高度
    /// </summary>
    public string Height
    {
        get { return _height; }
        set { _height = value; }
    }

    private FckToolbarSet _toolbarSet = FckToolbarSet.Default;
    /// <summary>
    /// 编辑器工具栏模式
    /// </summary>
    public FckToolbarSet ToolbarSet
    {
        get { return _toolbarSet; }
        set { _toolbarSet = value; }
    }

    private FckSkin _skin = FckSkin.Default;
    /// <summary>
    /// 编辑器皮肤
    /// </summary>
    public FckSkin Skin
    {
        get { return _skin; }
        set { _skin = value; }
    }
}
/// <summary>
/// 皮肤
/// </summary>
public enum FckSkin
{
    Default = 0,
    Office2003 = 1,
    Silver = 2
}
/// <summary>
/// 工具栏模式
/// </summary>
public enum FckToolbarSet
{
    Default = 0,
    Basic = 1
}
