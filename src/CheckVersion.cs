/*
 * Runs a startup version check by fetching JSON for the current channel and comparing its
 * version_code with Config.versionCode. Depending on the result, it goes to login, shows an update
 * alert, or offers a package download. The dialog callback hands the player's choice to
 * OnChooseUpgrade, which starts the Download coroutine. While a download runs, Update reads the
 * shared downloadWWW field each frame to drive the loading bar. Download then hands the saved file
 * to AndroidPlugin.CallInstallApp.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class CheckVersion: MonoBehaviour {

	/// <summary>
	/// Non-null only while Download runs, and Update uses it as the signal to draw progress. It is
	/// therefore cleared after every download, whether it failed or succeeded.
	/// </summary>
	private WWW downloadWWW = null;

	private void Start() {
		StartCoroutine(GetVersionData());
	}

	private void Update() {
		if(downloadWWW != null){
			float pgv;
			string pgtip;
			if(downloadWWW.isDone){
				pgv = 100;
				pgtip = "正在处理更新包";
			} else {
				// Example: progress 0.437 gives pgv 43.7 and a label ending in 43%, because the
				// int cast truncates.
				pgv = downloadWWW.progress * 100;
				pgtip = string.Format("{0}{1:d}%", "下载中", (int)pgv);
			}
			Loading.ShowStage(pgtip, pgv, 100);
		}
	}

	private string GetVersionDataURL() {
		return string.Format(Config.versionURLFormat, Config.chanelId);
	}

	private string GetPackageSavePath(string fileName) {
		return Application.persistentDataPath + Path.DirectorySeparatorChar + fileName;
	}

	private bool CanInstallBySELDENOR() {
        // Every channel except ConfigDef.ChanelId.AppleOfficial gets the download path.
        return (Config.chanelId != ConfigDef.ChanelId.AppleOfficial);
	}

	private void GoToLogin() {
        Login.Init(false);
	}

	private void GiveVersionAlert() {
		AlertDialog.ShowDialog(null, null, "版本更新", "请更新客户端", new string[]{"确定"}, AlertDialog.Style.Welcome);
	}

	private void GiveError(string msg) {
		AlertDialog.ShowDialogNoClose(null, null, "版本更新", msg, new string[]{"确定"}, AlertDialog.Style.Error);
	}

	private IEnumerator Download(string url) {
		Loading.BeginShow(Loading.LoadingType.NormalProgress);

		var savePath = GetPackageSavePath("sc3_latest.apk");
		downloadWWW = new WWW(url);
		yield return downloadWWW;

		if (downloadWWW.error != null) {
			downloadWWW.Dispose();
			downloadWWW = null;
			Loading.EndShow();
			GiveError("下载更新包出错");
			yield break ;
		}

		// FileMode.Create overwrites any earlier package saved at the same path.
		using(var fs = File.Open(savePath, FileMode.Create)) {
			fs.Write(downloadWWW.bytes, 0, downloadWWW.bytes.Length);
		}
		downloadWWW.Dispose();
		downloadWWW = null;

		Loading.EndShow();

		InstallAndroid(savePath);
	}

	private void OnChooseUpgrade(bool upgrade, object args) {
		if(!upgrade) {
			Main.DoQuit();
			return;
		}
		// args is the downloadURL given to the dialog. If it is empty, no download starts.
		var url = (string)args;
		if(string.IsNullOrEmpty(url)) {
			return;
		}
		StartCoroutine(Download(url));
	}

	private IEnumerator GetVersionData() {
		var url = GetVersionDataURL();
		var www = new WWW(url);
		yield return www;

		if (www.error != null) {
			GiveError("获取版本信息出错");
			yield break ;
		}

		int versionCode;
		string title;
		string msg;
		string downloadURL;
		try {
			var versionData = HttpRpc.GetJsonResult(www) as Dictionary<string, object>;
			// The parser boxes numbers as long, and unboxing must match the exact type, so the
			// value is unboxed to long and then narrowed to int. A missing key or a wrong type
			// throws and is caught below.
			versionCode = (int) (long) versionData["version_code"];
			title = (string) versionData["title"];
			msg = (string) versionData["msg"];
			downloadURL = (string) versionData["download"];
		}
		catch(Exception) {
			GiveError("版本信息格式错误");
			yield break ;
		}
		// Example: a local code of 5 and a remote code of 5 lead to login; only a strictly larger
		// remote code continues.
		if(Config.versionCode >= versionCode) {
			GoToLogin();
			yield break ;
		}

		if (!CanInstallBySELDENOR()) {
			GiveVersionAlert();
			yield break ;
		}

		if (string.IsNullOrEmpty(title)) {
			title = "版本更新";
		}
		if (string.IsNullOrEmpty(msg)) {
			msg = "请下载更新";
		}
		// An empty URL uses the no-close dialog variant, and OnChooseUpgrade then returns without
		// downloading.
		if (string.IsNullOrEmpty(downloadURL)) {
			AlertDialog.ShowDialogNoClose(new AlertDialog.Control(OnChooseUpgrade), downloadURL, title, msg, new string[] { "确定" }, AlertDialog.Style.Welcome);
		}
		else {
			AlertDialog.ShowDialog(new AlertDialog.Control(OnChooseUpgrade), downloadURL, title, msg, new string[] { "确定" }, AlertDialog.Style.Welcome);
		}
	}

	private void InstallAndroid(string path) {
		AndroidPlugin.CallInstallApp(path);
	}

	private void InstallIOS(string path) {
	}

}
