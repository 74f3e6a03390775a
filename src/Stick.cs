using UnityEngine;

/// <summary>
/// 클래스 이름은 스틱이지만, 스틱을 들고 있는 낚시꾼
/// 기존에는 단독형이였지만, 스틱 스폰 시스템이 바로 만들어져서 뽑기시스템으로 사용할 스틱을 만들 경우
/// 이 래퍼 클래스 안에 스틱을 바꿔서 사용
/// 
/// ※기존 스틱 스폰 아이템은 오토 스틱 증가 효과가 있으므로 
/// 오토 스틱 클래스들은 보존함
/// </summary>
public class Stick : MonoBehaviour {

    public GameObject Stick3D;

    StickInterface ChildStick;

    float AutoHight;

	// Use this for initialization
	void Start () {
        ChildStick = Stick3D.GetComponent<StickInterface>();
        Increase();
	}

	public void rotate(){
		CRotationBy rot=GetComponent<CRotationBy>();
		rot.setting(-90.0f,7f);
		rot.run ();
	}

    void Increase()
    {
        ChildStick.Increase();
    }

    public void setAutoIncrease(float AutoHight)
    {
        this.AutoHight = AutoHight;
        Invoke("setHight",0.1f);
    }

    void setHight()
    {
        ChildStick.setHeight(AutoHight);
    }

    public void Stop()
    {
        if (!AutoModCheck())
        {
            ChildStick.Stop();
        }
    }

    public bool AutoModCheck()
    {
        if (AutoHight == 0f)
            return false;
        else
            return true;
    }
}
