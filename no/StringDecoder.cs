// 字串表：各檔以 no.StringDecoder 取用的字串。
namespace no
{
public
class StringDecoder
{
	public static string Dy() { return "window "; }
	public static string DZ() { return " handle "; }
	public static string Dz() { return "play "; }
	public static string dA() { return "stop "; }
	public static string da() { return "pause "; }
	public static string dB() { return "resume "; }
	public static string db() { return "close "; }
	public static string dC() { return " repeat"; }
	public static string dc() { return "status "; }
	public static string dD() { return " length"; }
	public static string dd() { return " position"; }
	public static string dE() { return "seek "; }
	public static string de() { return " to "; }
	public static string dF() { return " time format"; }
	public static string df() { return "set "; }
	public static string dg() { return " speed "; }
	public static string dG() { return " speed"; }
	public static string dH() { return " mode"; }
	public static string IL() { return "PlainDockForm"; }
	public static string Il() { return "ControlHostForm"; }
	public static string Lx() { return "viewer"; }
	public static string LY() { return "MciInterop"; }
	public static string Ly() { return "AppForms"; }
	public static string StringEntry6() { return "_"; }
	public static string StringEntry7() { return ""; }
	public static string StringEntry8() { return "CloseAllApps: "; }
	public static string StringEntry19() { return "\\"; }
	public static string StringEntry29() { return "?id="; }
	public static string StringEntry62() { return "'>"; }
	public static string StringEntry66() { return "\""; }
	public static string StringEntry67() { return "1"; }
	public static string StringEntry68() { return "'"; }
	public static string StringEntry69() { return "\n"; }
	public static string StringEntry70() { return "/"; }
	public static string StringEntry71() { return " "; }
	public static string StringEntry100() { return ":"; }
	public static string StringEntry104() { return "en-US"; }
	public static string StringEntry120() { return "UserId"; }
	public static string StringEntry145() { return "user"; }
	public static string StringEntry146() { return "mode"; }
	public static string StringEntry149() { return "學生考試開始"; }
	public static string StringEntry161() { return "登入模式"; }
	public static string StringEntry166() { return "自動"; }
	public static string StringEntry167() { return "軟體型態"; }
	public static string StringEntry168() { return "單機"; }
	public static string StringEntry169() { return "檢定"; }
	public static string StringEntry175() { return "網路"; }
	public static string StringEntry213() { return "file:///"; }
	public static string StringEntry217() { return "http://"; }
	public static string StringEntry218() { return ".php"; }
	public static string StringEntry220() { return "&mode="; }
	public static string StringEntry233() { return "?"; }
	public static string StringEntry270() { return "副檔名"; }
	public static string StringEntry271() { return "內容"; }
	public static string StringEntry272() { return "新細明體"; }
	public static string StringEntry273() { return "DockContentBase"; }
	public static string StringEntry274() { return "yellow"; }
	public static string StringEntry275() { return "lime"; }
	public static string StringEntry276() { return "cyan"; }
	public static string StringEntry277() { return "pink"; }
	public static string StringEntry278() { return "orange"; }
	public static string StringEntry279() { return "zoom:"; }
	public static string StringEntry280() { return "%"; }
	public static string StringEntry281() { return "zoom failed"; }
	public static string StringEntry282() { return "<span style='background-color:"; }
	public static string StringEntry283() { return "</span>"; }
	public static string StringEntry284() { return "請輸入要尋找的文字"; }
	public static string StringEntry285() { return "search {0} failed"; }
	public static string StringEntry286() { return "continue search {0} failed"; }
	public static string StringEntry287() { return "res://ieframe.dll/navcancl.htm"; }
	public static string StringEntry288() { return "登入網址"; }
	public static string StringEntry289() { return "loginInfo"; }
	public static string StringEntry290() { return "{0:00}:{1:00}"; }
	public static string StringEntry291() { return "href"; }
	public static string StringEntry292() { return " ["; }
	public static string StringEntry293() { return "]"; }
	public static string StringEntry294() { return "data-lock"; }
	public static string StringEntry295() { return "locked"; }
	public static string StringEntry296() { return "onPellaNiaLoaded"; }
	public static string StringEntry297() { return "SESSIONID="; }
	public static string StringEntry298() { return "readCookie failed"; }
	public static string StringEntry299() { return "\t"; }
	public static string StringEntry300() { return "\r"; }
	public static string StringEntry301() { return "file:"; }
	public static string StringEntry302() { return "res:"; }
	public static string StringEntry303() { return "https://"; }
	public static string StringEntry304() { return "advid="; }
	public static string StringEntry305() { return "signin.php"; }
	public static string StringEntry306() { return "EXM:"; }
	public static string StringEntry307() { return ","; }
	public static string StringEntry308() { return "考試登入資料必須有六欄。"; }
	public static string StringEntry309() { return "exam sign-in"; }
	public static string StringEntry310() { return "guest"; }
	public static string StringEntry311() { return "G"; }
	public static string StringEntry312() { return "DEMO"; }
	public static string StringEntry313() { return "ASK"; }
	public static string StringEntry314() { return "請輸入監考密碼"; }
	public static string StringEntry315() { return "請輸入考生編號"; }
	public static string StringEntry316() { return "OK"; }
	public static string StringEntry317() { return "，仍要繼續請輸入緊急密碼"; }
	public static string StringEntry318() { return "考試已開始，請輸入監考密碼"; }
	public static string StringEntry319() { return "/signin-check.php?id="; }
	public static string StringEntry320() { return "&seat="; }
	public static string StringEntry321() { return "&name="; }
	public static string StringEntry322() { return "&room="; }
	public static string StringEntry323() { return "PASS"; }
	public static string StringEntry324() { return "監考機無法確認此考生，仍要繼續請輸入緊急密碼"; }
	public static string StringEntry325() { return "exam sign-in done"; }
	public static string StringEntry326() { return "http"; }
	public static string StringEntry327() { return "/share/"; }
	public static string StringEntry328() { return "&user="; }
	public static string StringEntry329() { return "about:blank"; }
	public static string StringEntry330() { return "coding"; }
	public static string StringEntry331() { return "a"; }
	public static string StringEntry332() { return "area"; }
	public static string StringEntry333() { return "opname"; }
	public static string StringEntry334() { return "oper"; }
	public static string StringEntry335() { return "name"; }
	public static string StringEntry336() { return "none"; }
	public static string StringEntry337() { return "coding"; }
	public static string StringEntry338() { return "open"; }
	public static string StringEntry339() { return "document click failed"; }
	public static string StringEntry429() { return "固定"; }
	public static string StringEntry604() { return "分"; }
	public static string StringEntry649() { return "mainMenuStrip"; }
	public static string StringEntry718() { return "separator1"; }
	public static string StringEntry762() { return "progressBar"; }
	public static string StringEntry856() { return "InvokePageScript failed"; }
	public static string StringEntry1205() { return "A"; }
	public static string StringEntry1206() { return "B"; }
	public static string StringEntry1207() { return "C"; }
	public static string StringEntry1208() { return "D"; }
	public static string StringEntry1209() { return "E"; }
	public static string StringEntry1268() { return "我是監考機"; }
	public static string StringEntry1269() { return "我是原生機"; }
	public static string StringEntry1270() { return "伺服模式"; }
	public static string StringEntry1271() { return "<:帳號>"; }
	public static string StringEntry1272() { return "</><:姓名>"; }
	public static string StringEntry1273() { return "</><:金鑰>"; }
	public static string StringEntry1274() { return "</><:憑證>"; }
	public static string StringEntry1275() { return "</>"; }
	public static string StringEntry1276() { return "主機："; }
	public static string StringEntry1277() { return "Host"; }
	public static string StringEntry1278() { return "setValue"; }
	public static string StringEntry1279() { return "host"; }
	public static string StringEntry1280() { return "Status"; }
	public static string StringEntry1281() { return "status"; }
	public static string StringEntry1282() { return "LastUrl"; }
	public static string StringEntry1283() { return "none"; }
	public static string StringEntry1284() { return "lasturl"; }
	public static string StringEntry1285() { return "Login"; }
	public static string StringEntry1286() { return "login"; }
	public static string StringEntry1287() { return "setUser"; }
	public static string StringEntry1288() { return "SyncTimer failed"; }
	public static string StringEntry1289() { return "{0}/{1} {2:00}:{3:00}"; }
	public static string StringEntry1290() { return "{0}/{1} {2:00}:{3:00}:{4:00}"; }
	public static string StringEntry1291() { return "秒"; }
	public static string StringEntry1292() { return "剩 {0} 分 {1} 秒"; }
	public static string StringEntry1293() { return "連結網址"; }
	public static string StringEntry1294() { return "評量"; }
	public static string StringEntry1295() { return "競賽"; }
	public static string StringEntry1296() { return "確定要結束考試並離開嗎？"; }
	public static string StringEntry1297() { return "瘋狂程設"; }
	public static string StringEntry1298() { return "確定要離開嗎？"; }
	public static string StringEntry1299() { return "尚未取得監考機位址，無法開啟。"; }
	public static string StringEntry1300() { return "共享區"; }
	public static string StringEntry1301() { return "/share/"; }
	public static string StringEntry1302() { return "繳交區"; }
	public static string StringEntry1303() { return "/submit/"; }
	public static string StringEntry1304() { return "成績"; }
	public static string StringEntry1305() { return "/score/"; }
	public static string StringEntry1306() { return "我的檔案"; }
	public static string StringEntry1307() { return "/user/"; }
	public static string StringEntry1308() { return "C++ 參考"; }
	public static string StringEntry1309() { return "https://cplusplus.com/reference/"; }
	public static string StringEntry1310() { return "https://cplusplus.com/"; }
	public static string StringEntry1314() { return "考題區"; }
	public static string StringEntry1315() { return "/exam/"; }
	public static string StringEntry1316() { return "範例"; }
	public static string StringEntry1317() { return "/sample/"; }
	public static string StringEntry1318() { return "Java 文件"; }
	public static string StringEntry1319() { return "https://docs.oracle.com/javase/8/docs/api/"; }
	public static string StringEntry1320() { return "https://docs.oracle.com/"; }
	public static string StringEntry1321() { return "註冊網址"; }
	public static string StringEntry1322() { return "請先登入。"; }
	public static string StringEntry1323() { return "監考密碼"; }
	public static string StringEntry1324() { return "監考"; }
	public static string StringEntry1325() { return "/proctor/"; }
	public static string StringEntry1326() { return "視窗"; }
	public static string StringEntry1327() { return "RebuildWindowMenu item failed"; }
	public static string StringEntry1328() { return "RebuildWindowMenu bar failed"; }
	public static string StringEntry1329() { return "請輸入考生密碼"; }
	public static string StringEntry1330() { return "rangeLabel"; }
	public static string StringEntry1331() { return "settingsMenuItem"; }
	public static string StringEntry1332() { return "shortcutMenuItem1"; }
	public static string StringEntry1333() { return "loginMenuItem1"; }
	public static string StringEntry1334() { return "loginMenuItem2"; }
	public static string StringEntry1335() { return "linkMenuItem"; }
	public static string StringEntry1336() { return "shortcutMenuItem2"; }
	public static string StringEntry1337() { return "shortcutMenuItem3"; }
	public static string StringEntry1338() { return "shortcutMenuItem4"; }
	public static string StringEntry1339() { return "separator2"; }
	public static string StringEntry1340() { return "shortcutMenuItem5"; }
	public static string StringEntry1341() { return "shortcutMenuItem6"; }
	public static string StringEntry1342() { return "shortcutMenuItem7"; }
	public static string StringEntry1343() { return "shortcutMenuItem8"; }
	public static string StringEntry1344() { return "separator3"; }
	public static string StringEntry1345() { return "reloadMenuItem"; }
	public static string StringEntry1346() { return "protectedShortcutMenuItem"; }
	public static string StringEntry1347() { return "toolMenuItem"; }
	public static string StringEntry1348() { return "startTimeLabel"; }
	public static string StringEntry1349() { return "endTimeLabel"; }
	public static string StringEntry1350() { return "exitMenuItem"; }
	public static string StringEntry1351() { return "elapsedLabel"; }
	public static string StringEntry1352() { return "iconLabel"; }
	public static string StringEntry1353() { return "remainingTimeLabel"; }
	public static string StringEntry1354() { return "launcherMenuItem"; }
	public static string StringEntry1355() { return "clockLabel"; }
	public static string StringEntry1356() { return "statusMenuItem"; }
	public static string StringEntry1357() { return "windowsMenuItem"; }
	public static string StringEntry1358() { return "runModeMenuItem"; }
	public static string StringEntry1359() { return "runModeAMenuItem"; }
	public static string StringEntry1360() { return "runModeBMenuItem"; }
	public static string StringEntry1361() { return "runModeCMenuItem"; }
	public static string StringEntry1362() { return "runModeDMenuItem"; }
	public static string StringEntry1363() { return "runModeEMenuItem"; }
	public static string StringEntry1364() { return "runModeClearMenuItem"; }
	public static string StringEntry1365() { return "windowMenuStrip"; }
	public static string StringEntry1366() { return "windowMenuTitle"; }
	public static string StringEntry1367() { return "$this"; }
	public static string StringEntry1368() { return "MainForm"; }
}
}
