/*
 * Connects the game to the OneStore billing plugin through Android JNI. Start gets the current
 * Unity activity, builds the plugin's Java RequestAdapter and initializes it; the
 * CallPaymentRequest methods send purchase requests through it, and each records which of three
 * products it asked for. Per the file's own comments, results come back as JSON text to the public
 * string-taking methods, which parse them with JsonUtility. A successful PaymentResponse adds gems
 * through GemManager, closes SellWindow and logs the purchase.
 */
using UnityEngine;
using IapError;
using IapResponse;

public class OneStoreIapManager : MonoBehaviour
{
    private AndroidJavaObject unityPlayerClass;
    private AndroidJavaObject currentActivity;
    private AndroidJavaObject onestoreIapManager;
    private const string appId = "YOUR_ONESTORE_APP_ID";
    private bool DEBUG_MODE = false;

    private static OneStoreIapManager instance;

    public static OneStoreIapManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(OneStoreIapManager)) as OneStoreIapManager;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
                return null;
            }
        }
        return instance;
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        // Attaches this thread to the Java VM before any Java objects are created or called.
        AndroidJNI.AttachCurrentThread();

        unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        // With no activity the adapter stays null, and every payment method then does nothing.
        if (currentActivity != null)
        {
            // DEBUG_MODE is passed both here and to InitPlugin below.
            onestoreIapManager = new AndroidJavaObject("com.onestore.iap.unity.RequestAdapter", "OneStoreIapManager", currentActivity, DEBUG_MODE);
        }

        if (onestoreIapManager != null)
        {
            if (!onestoreIapManager.Call<bool>("InitPlugin", DEBUG_MODE))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Releases the three Java references created in Start.
    /// </summary>
    void Destroy()
    {
        if (unityPlayerClass != null)
        {
            unityPlayerClass.Dispose();
        }
        if (currentActivity != null)
        {
            currentActivity.Dispose();
        }
        if (onestoreIapManager != null)
        {
            onestoreIapManager.Dispose();
        }
    }

    public void CommandComplete(string strParam)
    {
        //ConsumeItemCommand의 결과를 받아오는 함수
    }

    public void PurchaseComplete(string strParam)
    {

    }

    /// <summary>
    /// Which product the latest request asked for (1, 2 or 3; 0 before any request).
    /// PaymentResponse relies on it, so each response is credited according to the most recent
    /// request.
    /// </summary>
    int Payment;

    public void CallPaymentRequest_1()
    {
        if (onestoreIapManager != null)
        {
            Payment = 1;
            onestoreIapManager.Call("requestPayment", appId, "0910063388", string.Empty, string.Empty,
                    string.Empty); //결제 요청
        }
    }

    public void CallPaymentRequest_2()
    {
        if (onestoreIapManager != null)
        {
            Payment = 2;
            onestoreIapManager.Call("requestPayment", appId, "0910063389", string.Empty, string.Empty,
                string.Empty); //결제 요청
        }
    }

    public void CallPaymentRequest_3()
    {
        if (onestoreIapManager != null)
        {
            Payment = 3;
            onestoreIapManager.Call("requestPayment", appId, "0910063390", string.Empty, string.Empty,
                    string.Empty); //결제 요청
        }
    }

    public void CallCommandRequest()
    {
        if (onestoreIapManager != null)
        {
        }
    }

    //OneStoreIapPlugin을 통해서 구매한 Receipt를 받아오는 함수
    //Response 객체를 내부에 가지고 있음.
    //Response에 정보는 RECEIPT일 경우, 정보는 OneStore 개발자 센터 연동 가이드 DOCS>Response 타입 및 에러 코드 확인
    public void CommandResponse(string response)
    {
        IapResponse.Response _response = JsonUtility.FromJson<IapResponse.Response>(response);
    }

    //BillingCommand의 결과값으로 Error가 나왔을 때, 받아오는 함수
    public void CommandError(string message)
    {
        IapError.Error _response = JsonUtility.FromJson<IapError.Error>(message);
    }

    //OneStoreIapPlugin을 통해서 결제완료한 경우의 결과 받아오는 함수
    //Response 형 직렬화 객체 내부에 있는 Result를 이용하여 requestType에 따른 결과값을 받아옴.
    public void PaymentResponse(string response) //결제 후 Response를 받아오는 함수
    {
        //result count가 0이 아니면 성공 처리 2020.10.14
        IapResponse.Response _response = JsonUtility.FromJson<IapResponse.Response>(response);
        // A result count of 0 credits nothing. Otherwise 1 adds 100 gems, 2 adds 300 and 3 adds
        // 750; any other Payment value does nothing.
        if (_response.result.count != 0)
        {
            if (Payment == 1)
            {
                // GemManager, SellWindow and Syverio_AdsManager must all exist in the scene,
                // because their GetInstance results are used without null checks.
                GemManager.GetInstance().Add(100);
                SellWindow.GetInstance().PopupOff();
                IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemYes(100);

            }
            else if (Payment == 2)
            {
                GemManager.GetInstance().Add(300);
                SellWindow.GetInstance().PopupOff();
                IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemYes(300);
            }
            else if (Payment == 3)
            {
                GemManager.GetInstance().Add(750);
                SellWindow.GetInstance().PopupOff();
                IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemYes(750);
            }

        }
    }

    //PaymentRequest(결제 요청)에서 에러가 나왔을 때, 받아오는 함수
    public void PaymentError(string message)
    {
        IapError.Error _response = JsonUtility.FromJson<IapError.Error>(message);
    }

    public void ReceiptVerificationResponse(string result)
    {
        IapVerifyReceipt.VerifyReceipt _response = JsonUtility.FromJson<IapVerifyReceipt.VerifyReceipt>(result);
    }

    //서버에서 Receipt를 검증했을 때, 에러가 발생한 경우 받아오는 함수
    public void ReceiptVerificationError(string message)
    {
        IapError.Error _response = JsonUtility.FromJson<IapError.Error>(message);
    }
}
