using UnityEngine;

public class GroundBlock : MonoBehaviour {

    public bool breakCheck;
    public GameObject Leaf;
    SpriteRenderer read;
    BlockPoint bPoint;


	// Use this for initialization
    private void Awake()
    {
        
     
        bPoint = gameObject.GetComponentInChildren<BlockPoint>();
        if (bPoint != null)
        {
            // Places the child point so its top lines up with the block's top, e.g. block texture
            // 200 high and point 40 high gives local y = 1.0 - 0.2 = 0.8.
            bPoint.transform.localPosition = (Vector2.up * gameObject.GetComponent<SpriteRenderer>().sprite.texture.height / 200.0f) - (Vector2.up * bPoint.GetComponent<SpriteRenderer>().sprite.texture.height / 200.0f);
            // Shifts the point one unit toward negative z while keeping its x and y.
            bPoint.transform.localPosition = new Vector3(bPoint.transform.localPosition.x, bPoint.transform.localPosition.y, bPoint.transform.localPosition.z - 1.0f);
        }
        // Cached for MakeLeaf, so Awake must run before any leaf is made.
        read = GetComponent<SpriteRenderer>();

	}
	

    public void BlockMove(Vector2 position, float time)
    {
        CMoveBy cmove = GetComponent<CMoveBy>();
        // Configures the move before starting it.
        cmove.setting(position, time);
        cmove.run();        
    }

    void OnTriggerEnter2D(Collider2D coll) 
    {
        
        if (coll.tag == "Stick")
        {
            // Set on any Stick contact, even when no leaf is made.
            breakCheck = true;
            BoxCollider2D blockScale = GetComponent<BoxCollider2D>();
            BoxCollider2D stickSclae = GameManager.GetInstance().PresentStick.GetComponent<BoxCollider2D>();
            Stick stick = GameManager.GetInstance().PresentStick;

            // Taken together, both branches make a leaf whenever the block's left edge lies at
            // most the stick collider's height past the stick's x.
            if( transform.position.x + blockScale.offset.x + blockScale.size.x * 0.5f - stick.transform.position.x >= stickSclae.size.y && transform.position.x + blockScale.offset.x - blockScale.size.x * 0.5f - stick.transform.position.x <= stickSclae.size.y)
            {
                MakeLeaf();
            }
            else if( transform.position.x + blockScale.offset.x + blockScale.size.x * 0.5f - stick.transform.position.x < stickSclae.size.y)
            {
                MakeLeaf();
            }
        }
    }

    public void MakeLeaf()
    {
        GameObject LeafObj = ObjectPool.GetInstance().GetObject("Leaf");
        LeafObj.transform.parent = transform;
        // Sits above the block by its texture-rect height divided by 200, and 2.1 units back in z.
        LeafObj.transform.position = transform.position + Vector3.up * read.sprite.textureRect.height / 200.0f + Vector3.back * 2.1f;
        LeafObj.SetActive(true);
        LeafObj.GetComponent<Leaf>().SetAni();
        
    }

    public void bPointban()
    {
        bPoint.activeOff();
    }
	
}
