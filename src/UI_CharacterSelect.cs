/*
 * Drives one cell of a character carousel. Each fixed step measures how far the cell is from the
 * parent panel's clip centre, then shrinks its height, dims its sprite and shifts the
 * "Character_Data" child by that offset. The sprite animation plays only near the centre.
 * Ownership is a saved entry keyed by the object's name: owned cells show the skill panel, others
 * show the sell button and a black sprite. A cell named "dummy" is never looked up and stays lit.
 */
using UnityEngine;

public class UI_CharacterSelect : MonoBehaviour
{
    Transform mTrans;
    UIPanel mPanel;
    UIWidget mWidget;
    float cellWidth;
    float downScale;
    float pos;
    float dist;
    UISprite mSprite;
    Transform mChild;
    SpriteAnimation mRun;
    /// <summary>
    /// Value saved under this object's name; null means the character is not owned.
    /// </summary>
    string characterSell;

    public GameObject _NewObject;

    void Start()
    {
        mTrans = transform;
        mPanel = mTrans.parent.GetComponent<UIPanel>();
		mWidget = GetComponent<UIWidget>();
        mSprite = GetComponent<UISprite>();
        mChild = transform.FindChild("Character_Data");
        mChild.position = new Vector3(transform.position.x, mChild.position.y, mChild.position.z);

        // Horizontal offset from the visible centre of the clipped panel; zero means centred.
        pos = mTrans.localPosition.x - mPanel.clipOffset.x;
        mChild.position = new Vector3(transform.position.x + pos * 0.015f, mChild.position.y, mChild.position.z);

        mRun = transform.GetComponent<SpriteAnimation>();

        cellWidth = 600.0f;
        downScale = 0.35f;
    }

    /// <summary>
    /// Re-reads ownership each time the cell is shown, so a purchase shows up after the next
    /// enable.
    /// </summary>
    void OnEnable()
    {
        PanelSettion();
    }

    void OnTriggerEnter(Collider coll)
    {
        print(coll);
    }

	void FixedUpdate () {

		pos = mTrans.localPosition.x - mPanel.clipOffset.x;

        dist = Mathf.Clamp(Mathf.Abs(pos), 0.0f, cellWidth);

        // The divide and multiply by cellWidth cancel, leaving cellWidth - dist * downScale: 600
        // at the centre down to 390 at 600 or more units away.
        mWidget.height = (System.Convert.ToInt32((cellWidth - dist * downScale) / cellWidth * cellWidth));

        if (characterSell != null || name == "dummy")
        {
            // Each channel drops 0.001 per unit of distance, e.g. 0.4 at 600 units.
            mSprite.color = new Color(1.0f - dist * 0.001f, 1.0f - dist * 0.001f, 1.0f - dist * 0.001f);
        }
        else
        {
            mSprite.color = new Color(0.0f, 0.0f, 0.0f);
        }

        mChild.position = new Vector3(transform.position.x + pos * 0.01f, mChild.position.y, mChild.position.z);

        // Plays only within 50 units of the centre and only for owned cells.
        if (dist <= 50 && characterSell != null)
        {
            run();
        }
        else
        {
            stop();
        }
	}

    void run()
    {
        mRun.Play();
    }

    void stop()
    {
        mRun.Pause();
    }

    public void PanelSettion()
    {
        if (name != "dummy")
        {
            characterSell = Syverio_DataManager.Shard.Load_Data(name);
            if (characterSell != null)
            {
                transform.GetChild(0).FindChild("SkillPanel").gameObject.SetActive(true);
                transform.GetChild(0).FindChild("SellButton").gameObject.SetActive(false);
                if (_NewObject != null)
                {
                    _NewObject.SetActive(false);
                }
            }
            else
            {
                transform.GetChild(0).FindChild("SkillPanel").gameObject.SetActive(false);
                transform.GetChild(0).FindChild("SellButton").gameObject.SetActive(true);
                if (_NewObject != null)
                {
                    _NewObject.SetActive(true);
                }
            }
        }
    }

    public bool CharacterSellCheck()
    {
        if (Syverio_DataManager.Shard.Load_Data(name) == null)
        { // false
            return false;
        } // true
        return true;
    }

    public string getName()
    {
        return gameObject.name;
    }

    /// <summary>
    /// A missing level key is treated as level 0.
    /// </summary>
    public int getLevel()
    {
        string level = Syverio_DataManager.Shard.Load_Data(getName() + "_Level");
        if (level == null)
        {
            level = "0";
        }
        return int.Parse(level);
    }
}
