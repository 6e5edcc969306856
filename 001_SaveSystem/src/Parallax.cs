/*
 * Gives a parallax effect by shifting the sprites under the Filigrane child toward the mouse's
 * offset from the screen centre. Awake collects the sprites and records their starting local
 * positions. Each Update eases the offset on each axis, moves earlier sprites in the list further
 * than later ones, and glides every sprite toward its target.
 */
using System.Collections.Generic;
using UnityEngine;

public class Parallax : MonoBehaviour
{
    [HideInInspector] public Camera mapCam;
    protected Transform filigrane;

    public List<SpriteRenderer> listSprites;
    public List<Vector3> listBasePos;
    
    bool isOn;

    BoxCollider col;

    MapParam currentParam;

    void Awake()
    {
        mapCam = transform.Find("MapCam").GetComponent<Camera>();
        filigrane = transform.Find("Filigrane");
        
        listSprites = new List<SpriteRenderer>();
        listSprites.AddRange(filigrane.GetComponentsInChildren<SpriteRenderer>());

        listBasePos = new List<Vector3>();
        for (int i = 0; i < listSprites.Count; i++)
        {
            listBasePos.Add(listSprites[i].transform.localPosition);
        }

        isOn = true;
    }

    void Update()
    {
        if (isOn)
        {
            Vector2 dir = new Vector2(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);
            Vector2 dist;
            // 0 at the centre, 1 at the window edge, per axis.
            dist.x = Mathf.Abs(dir.x / (Screen.width / 2.0f));
            dist.y = Mathf.Abs(dir.y / (Screen.height / 2.0f));
       
            //ease out
            float offsetBG = 0.9f;
            float offsetElevation = 0.425f;
            // Cubic ease-out: dist 0.5 gives 1 − 0.5³ = 0.875, so the offset grows fast near the
            // centre and flattens toward the edge.
            float xEase = 1.0f - Mathf.Pow(1.0f - dist.x, 3);
            float yEase = 1.0f - Mathf.Pow(1.0f - dist.y, 3);

            // Abs dropped the sign; restoring it makes sprites follow the side the mouse is on.
            if (dir.x < 0f)
            {
                xEase *= -1;
            }
            if (dir.y < 0f)
            {
                yEase *= -1;
            }

            // The +1.5 keeps the last offset above zero: with 3 sprites decalX = 0.9 / 4.5 = 0.2,
            // giving x offsets 0.9, 0.7 and 0.5.
            float decalX = offsetBG / (listSprites.Count + 1.5f);
            float decalY = offsetElevation / (listSprites.Count + 1.5f);

            for (int i = 0; i < listSprites.Count; i++)
            {
                float xOffset = offsetBG - (decalX * i);
                float yOffset = offsetElevation - (decalY * i);
                Vector3 newPos = new Vector3(listBasePos[i].x + (xEase * xOffset), listBasePos[i].y + (yEase * yOffset), listBasePos[i].z);
                // Clamped factor deltaTime × 5 closes about 8% of the gap per frame at 60 fps and
                // never overshoots.
                listSprites[i].transform.localPosition = Vector3.Lerp(listSprites[i].transform.localPosition, newPos, Mathf.Clamp01(Time.deltaTime * 5f));
            }
        }
    }
}
