/*
 * Shows and hides a modal message popup. ExceptionType turns a message key and the language from
 * UserData.GetUserLanguage into a localized string. It picks panel 0 for plain notices or panel 1
 * for question prompts, then passes both to ExceptionHandlingStart. That method turns canvas
 * rendering on through MainState, shows the popup's parent and starts a coroutine that activates
 * the chosen panel, scales the popup up and writes the text in a font picked by language.
 * ExceptionHandlingExit must be called later with the same panel index, or with 3 for panel 2, to
 * shrink the popup, clear and hide the panel, and turn the parent and canvas rendering back off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Meant to exist once per scene; the static Instance points at whichever instance ran Awake last.
/// </summary>
public class ExceptionHandlingManager : MonoBehaviour {
				
	/// <summary>
	/// Backing field for Instance; null until Awake runs or Instance finds an object in the scene.
	/// </summary>
	private static ExceptionHandlingManager exceptionMgr = null;

	/// <summary>
	/// Awake overwrites this with the scene instance; if read before any Awake, the scene's
	/// instance is looked up.
	/// </summary>
	public static ExceptionHandlingManager Instance {
		get {
			// Unity's overloaded null check also treats a destroyed object as null, so a stale
			// reference left after a scene unload triggers a fresh lookup.
			if(exceptionMgr == null)
			{
				// Returns null when no active ExceptionHandlingManager exists, so callers of
				// Instance can receive null.
				exceptionMgr = FindObjectOfType<ExceptionHandlingManager>();
			}
			return exceptionMgr;
		}
	}
	
	/// <summary>
	/// Root of the popup. Its parent is toggled to show or hide the whole popup, and its
	/// RectTransform is the one that gets scaled. Its children are the panels, chosen by index: 0
	/// gets notices, 1 gets question messages, and 2 is closed by exit type 3.
	/// </summary>
	public GameObject exceptionHandling;
	/// <summary>
	/// Font applied to the description when the language is ChineseSimplified or
	/// ChineseTraditional.
	/// </summary>
	public Font gbFont2;
	/// <summary>
	/// Font applied to the description for every other language.
	/// </summary>
	public Font gbFont1;

	void Awake () {
		// Assigned unconditionally, so a second instance's Awake replaces the first one in
		// Instance.
		exceptionMgr = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Dispatches on an exact, case-sensitive key. An unknown key, or a language outside the seven
	/// checked, shows nothing, because no branch then calls ExceptionHandlingStart. Example: key
	/// "GameEnd" with language "English" opens panel 1 with the quit question.
	/// </summary>
	public void ExceptionType (string type) {
		if (type == "Star") {
			// GetUserLanguage is called again for each comparison until one of them matches.
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(0, "별이 부족합니다");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(0, "Insufficient stars");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(0, "星星数量不足");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(0, "星星數量不足");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(0, "星の数が足りません");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(0, "¡Estrellas insuficientes");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(0, "Звездочек недостаточно");
			}
		}
		else if (type == "NoneTargetColor") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(0, "목표색이 존재하지 않습니다\n아래에서 목표색을 변경하세요");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(0, "Target color doesn't exist\nPlease change target");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(0, "目标颜色不存在\n请在下方变更目标颜色");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(0, "目標顏色不存在\n請在下方變更目標顏色");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(0, "目標の色が存在しません\n下で目標の色を変更してください");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(0, "Color no existente\nCambia color debajo");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(0, "Целевой цвет не существует\nИзмените целевой цвет в нижней части");
			}
		}
		else if (type == "NoneColorTwo") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(0, "색상이 두가지 이상이어야 합니다");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(0, "Must have at least two colors");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(0, "需要两种以上颜色");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(0, "需要兩種以上顏色");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(0, "二種類以上のカラーが必要です");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(0, "Necesitas dos o más colores");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(0, "Требуются два вышеуказанных цвета");
			}
		}
		else if (type == "NoneNextStage") {
			// This key and NonePreviousStage ignore the language and always show the same Korean
			// text.
			ExceptionHandlingStart(0, "다음 스테이지가 없습니다");
		}
		else if (type == "NonePreviousStage") {
			ExceptionHandlingStart(0, "이전 스테이지가 없습니다");
		}
		else if (type == "MapNameError") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(0, "맵 이름 오류");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(0, "Map Name Error");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(0, "地图名称错误");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(0, "地圖名稱錯誤");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(0, "マップ名に間違いがあります");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(0, "Error en nombre de mapa");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(0, "Ошибка в названии карты");
			}
		}
		else if (type == "GameEnd") {
			// GameEnd, GameExit, HintEnd and TileReset use panel 1, the panel that receives the
			// question messages.
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(1, "정말 나가시겠습니까?");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(1, "Are you sure you want to quit now?");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(1, "真的要退出吗?");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(1, "真的要退出嗎?");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(1, "本当に終了しますか?");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(1, "¿Seguro que deseas salir?");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(1, "Вы действительно хотите выйти?");
			}
		}
		else if (type == "GameExit") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(1, "정말 종료하시겠습니까?");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(1, "Do you really want to finish now?");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(1, "真的要结束吗?");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(1, "真的要結束嗎?");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(1, "本当に終了しますか？");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(1, "¿Seguro que deseas finalizar?");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(1, "Действительно желаете завершить?");
			}
		}
		else if (type == "HintEnd") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(1, "힌트를 정말 끝내시겠습니까?");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(1, "Do you want to finish the hints?");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(1, "要结束提示吗?");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(1, "要結束提示嗎?");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(1, "ヒントを終了しますか？");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(1, "¿Finalizar astucia?");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(1, "Желаете закрыть подсказку?");
			}
		}
		else if (type == "InternetFail") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(0, "인터넷 연결이 필요합니다");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(0, "Internet connection required");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(0, "需要连接网络");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(0, "需要連接網路");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(0, "ネットワークに接続する必要があります");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(0, "Necesitas conexión a Internet");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(0, "Необходимо подключиться к сети");
			}
		}
		else if (type == "NotLogin") {
			if (UserData.GetUserLanguage() == "Korean") {
				// On any platform other than Android or iPhone, this key shows nothing, even for a
				// supported language.
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "구글 로그인 필요");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "게임센터 로그인 필요");
				}
			}
			else if (UserData.GetUserLanguage() == "English") {
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "Login Google");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "Login Game Center");
				}
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "登录谷歌");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "登录游戏中心");
				}
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "登錄穀歌");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "登錄遊戲中心");
				}
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "Googleにログイン");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "ゲームセンターにログイン");
				}
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "Inicia sesión con Google");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "Centro de inicio de sesión");
				}
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				if (Application.platform == RuntimePlatform.Android) {
					ExceptionHandlingStart(0, "Войти через Google");
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					ExceptionHandlingStart(0, "Войти через игровой центр");
				}
			}
		}
		else if (type == "TileReset") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(1, "타일을 모두 초기화하시겠습니까?");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(1, "Delete All Tiles?");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(1, "确定复原全部色块吗?");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(1, "確定復原全部色塊嗎?");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(1, "本当にすべてのブロックをリセットしますか?");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(1, "¿Seguro que deseas restaurar color original?");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(1, "Подтвердить восстановление всех цветовых элементов?");
			}
		}
		else if (type == "NameErr") {
			if (UserData.GetUserLanguage() == "Korean") {
				ExceptionHandlingStart(0, "이름을 다시 입력해주세요");
			}
			else if (UserData.GetUserLanguage() == "English") {
				ExceptionHandlingStart(0, "Please enter your nickname again");
			}
			else if (UserData.GetUserLanguage() == "ChineseSimplified") {
				ExceptionHandlingStart(0, "请再次输入您的昵称");
			}
			else if (UserData.GetUserLanguage() == "ChineseTraditional") {
				ExceptionHandlingStart(0, "請再次輸入您的昵稱");
			}
			else if (UserData.GetUserLanguage() == "Japanese") {
				ExceptionHandlingStart(0, "もう一度ニックネームを入力してください");
			}
			else if (UserData.GetUserLanguage() == "Spanish") {
				ExceptionHandlingStart(0, "Vuelve a ingresar nick");
			}
			else if (UserData.GetUserLanguage() == "Russian") {
				ExceptionHandlingStart(0, "Введите никнейм повторно");
			}
		}
	}

	/// <summary>
	/// Opens the popup: canvas rendering is turned on and the parent is activated before the
	/// coroutine fills in the panel. The index must be 0, 1 or 2. The description defaults to null,
	/// which leaves the text empty on panels 0 and 1.
	/// </summary>
	public void ExceptionHandlingStart (int type, string description = null) {
		MainState.Instance.CanvasRenderChange(true);
		exceptionHandling.transform.parent.gameObject.SetActive (true);
		StartCoroutine (ExceptionHandling (type, description));
	}

	/// <summary>
	/// Runs up to its first yield inside the StartCoroutine call, so the panel is already active
	/// and its text set by the time ExceptionHandlingStart returns.
	/// </summary>
	IEnumerator ExceptionHandling (int type, string description = null) {
		// GetChild throws if the index is not less than the popup's child count.
		exceptionHandling.transform.GetChild (type).gameObject.SetActive (true);
		// Grows the popup to full size over 0.1 seconds, starting from its current scale, which is
		// zero after ExceptionHandlingEnd has run.
		LeanTween.scale (exceptionHandling.GetComponent<RectTransform>(), new Vector3 (1f, 1f, 1f), 0.1f);

		if (type == 0) {
			exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().text = description;
			// Both Chinese variants share gbFont2; every other language, including unsupported
			// ones, gets gbFont1.
			if (UserData.GetUserLanguage() == "ChineseSimplified" || UserData.GetUserLanguage() == "ChineseTraditional") {
				exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().font = gbFont2;
			}
			else {
				exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().font = gbFont1;
			}
		}
		else if (type == 1) {
			exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().text = description;
			if (UserData.GetUserLanguage() == "ChineseSimplified" || UserData.GetUserLanguage() == "ChineseTraditional") {
				exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().font = gbFont2;
			}
			else {
				exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().font = gbFont1;
			}
		}
		else if (type == 2) {}
		
		yield return 0;
	}

	/// <summary>
	/// Closes the popup. The type should match the panel that was opened, or be 3 to close panel 2
	/// after opening the store page. Any type outside 0 to 3 still shrinks and hides the whole
	/// popup, but leaves the open panel active underneath.
	/// </summary>
	public void ExceptionHandlingExit (int type) {
		StartCoroutine (ExceptionHandlingEnd (type));
	}
	
	IEnumerator ExceptionHandlingEnd (int type) {
		// Shrinks to zero over 0.05 seconds, well inside the 0.2-second wait below, so the
		// animation finishes before the parent is hidden.
		LeanTween.scale (exceptionHandling.GetComponent<RectTransform> (), new Vector3 (0f, 0f, 0f), 0.05f);

		if (type == 0) {
			// Clearing the text stops an old message from showing if this panel is reopened with a
			// null description.
			exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().text = null;
			exceptionHandling.transform.GetChild (type).gameObject.SetActive (false);
		}
		else if (type == 1) {
			exceptionHandling.transform.GetChild (type).FindChild ("description").GetComponent<Text> ().text = null;
			exceptionHandling.transform.GetChild (type).gameObject.SetActive (false);
		}
		else if (type == 2) {
			exceptionHandling.transform.GetChild (type).gameObject.SetActive (false);
		}

		// A separate if rather than else-if, but the type values exclude each other, so only one
		// branch runs.
		if (type == 3) {
			if (Application.platform == RuntimePlatform.Android) {
				// Opens the store page for the current platform. On any other platform no page
				// opens, but the flag is still cleared and panel 2 is still hidden.
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.alvara.colorpop"); 
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Application.OpenURL ("https://appsto.re/kr/mWGBib.i");
			}

			// Stores false for the review flag through UserData once the store page has been
			// requested.
			UserData.SetUserIsReview(false);
			exceptionHandling.transform.GetChild (2).gameObject.SetActive (false);
		}

		// Waits longer than the 0.05-second shrink before hiding the parent, so the shrink stays
		// visible.
		yield return new WaitForSeconds (0.2f);
		exceptionHandling.transform.parent.gameObject.SetActive (false);
		// Pairs with CanvasRenderChange(true) in ExceptionHandlingStart; each open should be
		// matched by exactly one exit.
		MainState.Instance.CanvasRenderChange(false);
		yield return 0;
	}
}
