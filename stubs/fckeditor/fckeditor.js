/*
 * Stand-in for the FCKeditor 2.3.6 client script (fckeditor.js): only what the site's
 * Html.FckEditor output calls. Create() writes a plain textarea of the given name holding
 * the value, so the form posts the content as it is.
 */
function FCKeditor(instanceName, width, height, toolbarSet, value)
{
    this.InstanceName = instanceName;
    this.Width = width || '100%';
    this.Height = height || '300';
    this.ToolbarSet = toolbarSet || 'Default';
    this.Value = value || '';
    this.BasePath = '/fckeditor2.3.6/';
    this.Config = {};
}

FCKeditor.prototype.CreateHtml = function()
{
    var size = function(v) { return /^\d+$/.test(String(v)) ? v + 'px' : v; };
    var value = String(this.Value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;');
    return '<textarea name="' + this.InstanceName + '" id="' + this.InstanceName + '" rows="4" cols="40" style="width:'
        + size(this.Width) + ';height:' + size(this.Height) + '">' + value + '</textarea>';
};

FCKeditor.prototype.Create = function()
{
    document.write(this.CreateHtml());
};
