// Stand-in for window.showModalDialog, Internet Explorer's modal dialog, which current browsers do
// not have: it opens the dialog's URL in a new window of the size its features give
// (dialogWidth, dialogHeight) and does not wait for it. The dialog pages close themselves with
// window.close(). The admin site's build copies this file to the site's root.
if (!window.showModalDialog)
{
	window.showModalDialog = function (strUrl, oArguments, strFeatures)
	{
		var nWidth = /dialogWidth\s*:\s*(\d+)/i.exec(strFeatures || "");
		var nHeight = /dialogHeight\s*:\s*(\d+)/i.exec(strFeatures || "");
		window.open(strUrl, "_blank", "width=" + (nWidth ? nWidth[1] : 400) + ",height=" + (nHeight ? nHeight[1] : 300));
	};
}
