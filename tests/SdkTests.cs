/*
 * Tests the platform bridge and the build config writer. The bridge test counts the native calls
 * logged as "android:" lines at startup and after taps, the back key, pause and quit. The config
 * tests write a sample manifest and header into the test folder and check which lines the writer
 * replaces and which it keeps.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
	/// <summary>
	/// Sample manifest, split by line: index 1 opens the activity, index 2 holds the orientation,
	/// and indices 4 to 7 hold the four keys, each with the value "old". The assertions index these
	/// lines.
	/// </summary>
	const string Manifest = "<manifest>\n<activity android:name=\"Main\"\nandroid:screenOrientation=\"landscape\"\n/>\n"
		+ "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"old\"/>\n<meta-data android:name=\"weixinAppID\" android:value=\"old\"/>\n"
		+ "<meta-data android:name=\"qqAppID\" android:value=\"old\"/>\n<meta-data android:name=\"qqAppSecret\" android:value=\"old\"/>\n</manifest>\n";
	/// <summary>
	/// Sample header: one key per line with the value "old", the first at index 1.
	/// </summary>
	const string Header = "#import <Foundation/Foundation.h>\nNSString *umengAppKey = @\"old\";\nNSString *qqAppId = @\"old\";\nNSString *adsMogokey = @\"old\";\n";

	string Write(string path, string text)
	{
		// Paths are relative to the test folder, which Dispose deletes.
		path = Path.Combine(folder, path);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
		return path;
	}

	[Fact]
	public void TheBridgeReportsToTheNativeSide()
	{
		Start();
		Assert.Equal(1, Count("android: com.umeng.analytics.game.UMGameAgent.init(currentActivity)"));
		Assert.Equal(1, Count("android: currentActivity.initShare(YOUR_UMENG_APP_KEY, 分享标题, 分享内容, http://www.game-site.example, true, true, true)"));
		Assert.Equal(1, Count("android: currentActivity.initSSWAD(, 游戏大厅)"));
		// The two taps lead to one share call and one feedback call. The two pause events give one
		// pause call, while resume calls reach three in all.
		Do("tap 275 920", "tap 275 830", "key Escape", "pause", "pause", "quit");
		Assert.Equal(1, Count("android: currentActivity.openShare(分享内容, 标题)"));
		Assert.Equal(1, Count("android: currentActivity.ShowFeedback()"));
		Assert.Equal(1, Count("android: currentActivity.exitSSW()"));
		Assert.Equal(1, Count("android: com.umeng.analytics.game.UMGameAgent.onPause(currentActivity)"));
		Assert.Equal(3, Count("android: com.umeng.analytics.game.UMGameAgent.onResume(currentActivity, YOUR_UMENG_APP_KEY, mumayi)"));
		Assert.Equal(1, Count("android: com.umeng.analytics.game.UMGameAgent.onKillProcess(currentActivity)"));
		// Score and rank calls go straight to the static bridge and are logged with their
		// arguments.
		SSWPlatform.ReportScore("12");
		SSWPlatform.ShowRank(true, "week");
		Assert.Equal(1, Count("android: currentActivity.SSWUpdateScore(12)"));
		Assert.Equal(1, Count("android: currentActivity.SSWShowRank(true, week)"));
	}

	[Fact]
	public void ConfigWritesTheKeysTheOrientationAndTheShareImage()
	{
		string manifest = Write("Plugins/Android/AndroidManifest.xml", Manifest);
		string header = Write("Plugins/iOS/MyParameters.h", Header);
		Directory.CreateDirectory(Path.Combine(folder, "Plugins/Android/res/drawable-ldpi"));
		// Pointing the data path at the test folder makes the writer edit these copies and put the
		// share image there.
		Application.dataPath = folder;
		Start();
		// The key set on the component replaces "old" in both the manifest and the header.
		Get<EasySDK>("EasySDK").umengAppKey = "UM1";
		Do("send EasySDK SSWSdkConfig Portrait");
		string[] lines = File.ReadAllLines(manifest);
		Assert.Equal("android:screenOrientation=\"portrait\"", lines[2]);
		Assert.Equal("<meta-data android:name=\"UMENG_APPKEY\" android:value=\"UM1\"/>", lines[4]);
		Assert.Equal("<meta-data android:name=\"weixinAppID\" android:value=\"YOUR_WEIXIN_APP_ID\"/>", lines[5]);
		// The activity line is left as it was.
		Assert.Equal("<activity android:name=\"Main\"", lines[1]);
		Assert.Equal("NSString *umengAppKey = @\"UM1\";", File.ReadAllLines(header)[1]);
		byte[] png = File.ReadAllBytes(Path.Combine(folder, "Plugins/Android/res/drawable-ldpi/shareimg.jpg"));
		// The first four bytes match the start of the PNG signature, so the file holds PNG data
		// despite its .jpg name.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[0..4]);
	}

	[Theory]
	[InlineData("LandscapeLeft", "landscape")]
	[InlineData("AutoRotation", "landscape")]
	[InlineData("PortraitUpsideDown", "portrait")]
	[InlineData("sensor", "sensor")]
	public void OrientationIsMapped(string given, string written)
	{
		// Orientation names map to written values: the landscape and auto-rotation names give
		// landscape, the portrait names give portrait, and an unknown name is written as given.
		string text = SDKUtil.readAndriodFile(Write("m.xml", Manifest), "a", "b", "c", "d", "e", given);
		Assert.Contains("\nandroid:screenOrientation=\"" + written + "\"\n", text);
	}

	[Fact]
	public void QqLinesStayWhenTheirKeysAreNull()
	{
		// Null values for the fourth and fifth keys leave their lines at "old", while the third
		// key is written.
		string text = SDKUtil.readAndriodFile(Write("m.xml", Manifest), "a", "b", "c", null, null, "Portrait");
		Assert.Contains("<meta-data android:name=\"qqAppID\" android:value=\"old\"/>\n", text);
		Assert.Contains("<meta-data android:name=\"qqAppSecret\" android:value=\"old\"/>\n", text);
		Assert.Contains("<meta-data android:name=\"weixinAppID\" android:value=\"b\"/>\n", text);
	}

	[Fact]
	public void HeaderLinesStayWhenTheirValuesAreEmpty()
	{
		// Empty or null values leave their header lines as they were; only the line given "M"
		// changes.
		string text = SDKUtil.readIOSFile(Write("p.h", Header), "", null, "", "", "", "", "", "M");
		Assert.Equal(Header.Replace("adsMogokey = @\"old\"", "adsMogokey = @\"M\""), text);
	}
}
