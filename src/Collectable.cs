/*
 * Sets up an equipment pickup when the scene starts. Skin, hair, shirt and pant items take a
 * palette color from MathE, tint the nested sprite and rename the object to the color code, and
 * every item then gets its type name as a prefix. If PlayerPrefs marks the item as collected for
 * the current town and level, it is hidden. Otherwise it snaps to its grid cell, registers there,
 * and is scaled, spun, shadowed and given a spawn particle. Update turns sprite items to the
 * camera parent's yaw.
 */
using UnityEngine;
using UnityEngine.UI;

public class Collectable : MonoBehaviour
{
    public enum EnumTypeEquip
    {
        Skin = 0,
        Hair = 1,
        Shirt = 2,
        Pant = 3,
        Hat = 4,
        Glass = 5,
    }

    [SerializeField]
    private Vector2 Pos;
    public int ID;
    public EnumTypeEquip typeEquip;
    bool isColor;

    [SerializeField]
    private int IndexColor;

    
    // Start is called before the first frame update
    void Start()
    {

        if (typeEquip == EnumTypeEquip.Skin || typeEquip == EnumTypeEquip.Hair || typeEquip == EnumTypeEquip.Shirt || typeEquip == EnumTypeEquip.Pant)
        {
            isColor = true;
            Color32 Color_ = Color.white;

            switch (typeEquip)
            {
                case EnumTypeEquip.Skin:
                    // IndexColor is one-based, so 1 reads element 0, and 0 would index -1 and
                    // throw.
                    Color_ = MathE.Skin_Color[IndexColor - 1];
                    break;
                case EnumTypeEquip.Hair:
                    Color_ = MathE.Hair_Color[IndexColor - 1];
                    break;
                case EnumTypeEquip.Shirt:
                    Color_ = MathE.Shirt_Color[IndexColor - 1];
                    break;

                case EnumTypeEquip.Pant:
                    Color_ = MathE.Pant_Color[IndexColor - 1];
                    break;


            }
           
            this.gameObject.name = MathE.ColorToCode(Color_);
            this.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = Color_;
        }

        this.gameObject.name = typeEquip.ToString() + "_" + this.gameObject.name;

        GameplayManager manager = Camera.main.GetComponent<GameplayManager>();


        // The key joins town, level and ID, for example "Town2_Level5_Collect_3"; a missing key
        // reads as 0, so the item stays active.
        if (PlayerPrefs.GetInt("Town" + manager.accesMapGrid.Town_ + "_Level" + manager.accesMapGrid.Level_ + "_Collect_" + ID) == 1)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // Pos is truncated to ints to index Grid, so 3.9 selects column 3.
            GameObject grid = Camera.main.GetComponent<GameplayManager>().Grid[((int)Pos.x), ((int)Pos.y)];
            this.transform.position = grid.transform.position;
            grid.GetComponent<GridInfo>().OnTheGrid = this.gameObject;
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            if (typeEquip == EnumTypeEquip.Glass)
            {
                // The original first child moves into a new empty holder, so GetChild(0)
                // afterwards returns the holder, and the model sits one level deeper.
                GameObject newChild = new GameObject();
               
                newChild.transform.SetParent(this.gameObject.transform, false);
                this.gameObject.transform.GetChild(0).SetParent(newChild.transform, false);
                this.gameObject.transform.GetChild(0).localPosition = new Vector3(0, 0, 0.2f);

                this.gameObject.transform.localScale = new Vector3(4f, 4f, 4f);

                this.gameObject.transform.GetChild(0).GetChild(0).eulerAngles = new Vector3(0,90,0);

                this.gameObject.transform.GetChild(0).GetChild(0).localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                this.gameObject.transform.GetChild(0).localPosition = new Vector3(0, 0, 0.5f);

                this.gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            }

            // For glasses the spinning Rotate goes on the holder, not on the model itself.
            this.gameObject.transform.GetChild(0).gameObject.AddComponent<Rotate>();
            manager.AddShadow(this.gameObject);


            // Hats are the only type using the z offset of -7.
            if (isColor || typeEquip == EnumTypeEquip.Glass)
            {
                manager.SpawnParticle(this.gameObject.transform.GetChild(0).gameObject, "ParticleSpawn4", Color.green, new Vector3(0, 0, 0));
            }
            else
            {
                manager.SpawnParticle(this.gameObject.transform.GetChild(0).gameObject, "ParticleSpawn4", Color.green, new Vector3(0, 0, -7));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<SpriteRenderer>() != null)
        {
           
            // Only yaw is copied, so the sprite stays upright while it faces the camera.
            this.transform.eulerAngles = new Vector3(0, Camera.main.transform.parent.eulerAngles.y, 0);
        }
    }
}
