/// <summary>
/// Holds fixed app identity, ID and server path values as compile-time constants; the relative
/// paths carry no host, unlike InstallCheck and PolicyURL, which are full URLs.
/// </summary>
public static class Constans
{
	//定数枠
	public const string バンドル名 = "jp.dorlero.cherryblossom";
	public const string アプリ名 = "恋桜のおまじない";
	public const string バンドルバージョン = "1.0.0";
	/// <summary>
	/// Same digits as バンドルバージョン with the dots removed, so "1.0.0" becomes "100".
	/// </summary>
	public const string バージョン = "100";
	public const string OS = "android";
	public const string AppBundle = "cherryblossom";

	//AID
	public const string and_aid = "10248";
	public const string ios_aid = "20236";

	//URL定数
	public const string baseurl = "https://game-portal.example/";
	public const string subbaseurl = "http://sub-portal.example/";
	public const string AndroidInstalCheckURL = "access_a.php";
	public const string iOSInstalCheckURL = "access_i.php";
	public const string ActPackageURL = "api/escape/actpackage.php";
	public const string ShareURL = "share/str.php";
	public const string LoadXML_a_URL = "init_and.php";
	public const string LoadXML_i_URL = "init_ios.php";
	public const string RegistryURL = "api/escape/appli_log.php";
	public const string InstallCheck = "https://game-portal.example/api/escape/installcheck.php";
	public const string EscapeBannerURL = "api/escape/escape_icon.php";
	public const string PolicyURL = "https://game-portal.example/api/template/escape/privacypolicy.html";
	/// <summary>
	/// Unlike the const fields, this static readonly value is read at run time rather than copied
	/// into code that uses it.
	/// </summary>
	public static readonly decimal DamagePopupMedium = 20;
}
