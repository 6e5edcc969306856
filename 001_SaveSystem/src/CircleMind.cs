/*
 * Lays a set of tokens evenly around a ring, draws that ring as a wiggling polyline, and spins the
 * tokens either on their own or by mouse drag. Init must run first to cache the child transforms
 * and the line. Setup then sizes the ring from its place among concentric rings and starts
 * AnimSetup, which clones and places the tokens, and Show or ShowQuick reveals them. Clearing
 * drawn asks Update to rebuild the line once on the next frame, and active lets Update run the
 * rotation every frame. emptyRotate carries the target angle, and innerCircle, which holds the
 * tokens and line, eases toward it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Shapes;

public class CircleMind : MonoBehaviour
{
    private Polyline line;

    public float radius;
    public int nbPoint;
    public int nbSubSection;
    public float wiggleHeight;
    public float wiggleSpeed;
    public float sensitivityDrag;
    public float rotateSpeed;

    [HideInInspector] public Color color;

    [HideInInspector] public float baseRadius;
    private int nbPointPrevious;

    private Transform emptyRotate;
    private float angle;
    private float step;

    private bool mouseRotating;
    private Vector3 mouseReference;
    private Vector3 mouseReferenceForSens;
    private Vector3 mouseOffset;
    private Vector3 rotation;
    private Vector3 lastRotation;
    private int sensRotation;
    private int dragDirection;

    private float currentRadius;
    private float currentAlpha;
    private float currentRotateSpeed;

    private bool shouldActivateTokenNextFrame;

    private List<Token> listTokens;
    private List<Token> listTokensBase;
    [HideInInspector] public bool active;

    [HideInInspector] public Transform innerCircle;

    [HideInInspector] public bool drawn;


    /// <summary>
    /// Caches children and resets drag and spin state; baseRadius keeps the inspector radius so
    /// each later Setup scales from it rather than from a radius an earlier Setup already shrank.
    /// </summary>
    public void Init()
    {
        emptyRotate = transform.Find("EmptyRotate");
        innerCircle = transform.Find("InnerCircle");

        line = innerCircle.Find("Line").GetComponent<Polyline>();

        listTokens = new List<Token>();

        mouseOffset = new Vector3();
        mouseReference = new Vector3();
        rotation = new Vector3();

        sensRotation = 1;

        nbPointPrevious = nbPoint;

        currentRadius = 0;
        currentRotateSpeed = 0f;

        shouldActivateTokenNextFrame = false;
        currentAlpha = 1f;

        CreatePoints();
        baseRadius = radius;

        drawn = true;
    }

    public void CreatePoints()
    {
        // Only when R.get.state is GameState.LEVEL are nbPoint - 3 zeroed points appended; with
        // nbPoint of 3 or less nothing is added.
        if (R.get.state == GameState.LEVEL)
        {
            for (int i = 0; i < nbPoint - 3; i++)
            {
                line.AddPoint(new Vector3(0, 0, 0));
            }
        }
    }

    public void Setup(InteractiveCharacter character, List<Token> _listTokenBase, int circleID = 0, int circleCount = 1)
    {
        gameObject.SetActive(true);

        // Keeps its own copy of the token templates so SetupQuick can rebuild the same ring later.
        listTokensBase = new List<Token>();
        listTokensBase.AddRange(_listTokenBase);

        // Counts outside 1 to 4 fall back to baseRadius; with two rings the growth is 1.175 on
        // tablet and 1.34 otherwise.
        switch (circleCount)
        {
            case 1:
                radius = baseRadius; break;
            case 2:
                if (R.get.ui.isTablet) radius = baseRadius * 1.175f;
                else radius = baseRadius * 1.34f;
                break;
            case 3:
                radius = baseRadius * 1.5f; break;
            case 4:
                radius = baseRadius * 1.6f; break;
            default:
                radius = baseRadius; break;

        }

        // Example with 3 rings and baseRadius 10: radius 15, ringSpacing 15 / 3 * 0.975 = 4.875, so ring
        // IDs 0, 1, 2 get 15, 10.125 and 5.25.
        float ringSpacing = radius / circleCount;
        ringSpacing *= 0.975f;
        radius -= (circleID * ringSpacing);

        StartCoroutine(AnimSetup(character, listTokensBase));
    }

    /// <summary>
    /// Reuses listTokensBase from the last Setup; after Hide that list is empty, so the ring
    /// returns with no tokens, while after a token click the templates are still kept.
    /// </summary>
    public void SetupQuick(InteractiveCharacter character)
    {
        gameObject.SetActive(true);
        StartCoroutine(AnimSetup(character, listTokensBase));            
    }

    public IEnumerator AnimSetup(InteractiveCharacter character, List<Token> listTokenBaseCompute)
    {
        active = true;   
        
        transform.localScale = new Vector3(0f, 0f, 0f);

        currentRadius = 0f;

        // Every template is cloned when character.isOurson is set; otherwise templates whose cross
        // flag is true are skipped. Clones are appended, so listTokens must already have been
        // emptied by Hide or a click for the ring to hold only this set.
        for (int i = 0; i < listTokenBaseCompute.Count; i++)
        {
            if (character.isOurson || listTokenBaseCompute[i].cross == false)
            {
                Token newToken = Instantiate(listTokenBaseCompute[i]);
                newToken.transform.name = listTokenBaseCompute[i].name;
                newToken.transform.parent = innerCircle;
                newToken.transform.localPosition = Vector3.zero;
                newToken.transform.localScale = new Vector3(1.12f, 1.12f, 1.12f);
                newToken.baseScale = newToken.transform.localScale.x;
                newToken.Init(character);
                newToken.fromInventory = false;
                newToken.SetOnLayer("UIPerspective");
                newToken.scene = listTokenBaseCompute[i].scene;
                newToken.lineID = listTokenBaseCompute[i].lineID;
                listTokens.Add(newToken);
            }
        }

        // Spreads the clones evenly: with 4 tokens stepCircle is 90, so they sit at 0, 90, 180 and
        // 270 degrees on radius. With none the loop never runs and Show later returns early.
        float stepCircle = 360f / listTokens.Count;

        for (int i = 0; i < listTokens.Count; i++)
        {
            angle = stepCircle * i;

            float x = Mathf.Cos(Mathf.Deg2Rad * angle) * radius;
            float y = Mathf.Sin(Mathf.Deg2Rad * angle) * radius;

            listTokens[i].transform.localPosition = new Vector3(x, y, 0);
        }

        // Waits for the character's check on these tokens before any of them is shown.
        yield return StartCoroutine(character.CheckIfTokensSeen(listTokens, false));

        for (int i = 0; i < listTokens.Count; i++)
        {
            listTokens[i].Show(false);            
        }        

        yield return null;
    }

    public void Show()
    {
        // An empty ring is left unscaled and undrawn.
        if (listTokens.Count <= 0)
        {
            return;
        }

        currentRadius = radius;

        transform.localScale = new Vector3(0f, 0f, 0f);        
            
        transform.DOScale(1f, 0.85f).SetEase(Ease.OutBack);

        // Both transforms get the same random start angle so innerCircle, which lerps toward
        // emptyRotate, does not swing round to catch up.
        float startRot = UnityEngine.Random.Range(0f, 359f);

        innerCircle.Rotate(Vector3.forward * startRot, Space.Self);
        emptyRotate.Rotate(Vector3.forward * startRot, Space.Self);

        // The spin starts fast and eases down: with rotateSpeed 2 the tween runs from 20 to 2
        // degrees per second over 0.85 s, the same span as the scale-in.
        currentRotateSpeed = rotateSpeed * 15f;

        DOTween.To(x => currentRotateSpeed = x, rotateSpeed * 10f, rotateSpeed, 0.85f).SetEase(Ease.InOutQuad);

        currentAlpha = 1f;

        // Clearing drawn makes the next Update redraw the line at the new radius and full alpha.
        drawn = false;
    }

    /// <summary>
    /// Same as Show but without the scale tween, the random start angle or the fast initial spin.
    /// </summary>
    public void ShowQuick()
    {
        if (listTokens.Count <= 0)
        {
            return;
        }

        currentRadius = radius;

        transform.localScale = new Vector3(1f, 1f, 1f);        

        currentAlpha = 1f;

        drawn = false;
    }

    /// <summary>
    /// Destroys every clone and empties both lists, so a SetupQuick that follows has no templates
    /// to clone.
    /// </summary>
    public void Hide()
    {
        active = false;
        currentRadius = 0f;

        for (int i = 0; i < listTokens.Count; i++)
        {
            Destroy(listTokens[i].gameObject);
        }
        listTokens = new List<Token>();
        listTokensBase = new List<Token>();

        gameObject.SetActive(false);
    }

    public void HideClickToken(Token tokenClick)
    {
        if (active == false)
        {
            return;
        }

        StartCoroutine(AnimHideClickToken(tokenClick));
    }

    private IEnumerator AnimHideClickToken(Token tokenClick)
    {
        // Zero alpha plus cleared drawn makes the next Update redraw the ring line invisible.
        currentAlpha = 0f;

        foreach (Token token in listTokens)
        {
            if (token != tokenClick)
            {
                token.Hide();
            }
        }

        drawn = false;

        // The other tokens get 0.2 s to play Hide before they are destroyed.
        yield return new WaitForSeconds(0.2f);        

        for (int i = 0; i < listTokens.Count; i++)
        {
            if (listTokens[i] != tokenClick)
            {
                Destroy(listTokens[i].gameObject);
            }
        }
        // The clicked token survives but leaves listTokens, so a later Hide does not destroy it.
        listTokens = new List<Token>();
    }

    private void Update()
    {
        // Draw sets drawn again, so the line shape, including its wiggle phase taken from
        // Time.time, is recomputed once per request rather than every frame.
        if (!drawn)
        {
            Draw();
        }

        if (active)
        {
            Rotate();
        }
    }

    private void Draw()
    {
        drawn = true;

        // Rebuilds the point list when nbPoint changes at runtime; the cleared list gets all
        // nbPoint points that the loop below writes.
        if (nbPoint != nbPointPrevious)
        {
            nbPointPrevious = nbPoint;
            line.points.Clear();
            for (int i = 0; i < nbPoint; i++)
            {
                line.AddPoint(new Vector3(0, 0, 0));
            }
        }

        // Points are placed every step degrees; with nbPoint 64, step is 5.625.
        step = 360f / nbPoint;

        for (int i = 0; i < nbPoint; i++)
        {
            angle = step * i;

            float x = Mathf.Cos(Mathf.Deg2Rad * angle) * currentRadius;
            float y = Mathf.Sin(Mathf.Deg2Rad * angle) * currentRadius;

            // Z offset: angle times nbSubSection gives nbSubSection full waves around the ring (6
            // gives six crests), Time.time * wiggleSpeed shifts their phase, and wiggleHeight is
            // the amplitude.
            float wiggle = Mathf.Sin(Mathf.Deg2Rad * ((Time.time * wiggleSpeed) + angle * nbSubSection)) * wiggleHeight;

            line.points[i] = new PolylinePoint(new Vector3(x, y, wiggle), Color.white);
        }

        line.Color = color.WithAlpha(currentAlpha);

        angle = 0f;

        // Flags the polyline mesh for rebuild, since the points were written in place.
        line.meshOutOfDate = true;
    }

    private void Rotate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // dragDirection -1 means no direction yet, so the first drag frame keeps the press x
            // as the reference for the direction test.
            mouseRotating = true;
            mouseReference = Input.mousePosition;
            mouseReferenceForSens = new Vector3(Input.mousePosition.x, 0, 0);

            lastRotation = new Vector3(0, 0, 0);
            dragDirection = -1;
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouseRotating = false;
        }
        if (mouseRotating)
        {
            // mouseReference moves to the current position each frame, so the offset is the
            // movement since the last frame; x and y both count, scaled by sensitivityDrag and
            // applied as degrees to emptyRotate.
            mouseOffset = (Input.mousePosition - mouseReference);
            rotation.z = (mouseOffset.x + mouseOffset.y) * sensitivityDrag;
            emptyRotate.Rotate(Vector3.forward * rotation.z, Space.Self);
            mouseReference = Input.mousePosition;

            // dragDirection is 0 while rotation.z is positive and 1 while negative; on a change
            // the x reference restarts, and once the pointer is more than 70 pixels away
            // horizontally sensRotation takes that sign, which the idle spin uses after release.
            // Example: 80 pixels of x with positive rotation makes the idle spin turn forward.
            if (rotation.z > 0)
            {
                Vector3 mouseXPoint = new Vector3(Input.mousePosition.x, 0, 0);

                if (dragDirection == 1)
                {
                    mouseReferenceForSens = mouseXPoint;
                }
                    
                dragDirection = 0;

                if (Vector3.Distance(mouseReferenceForSens, mouseXPoint) > 70)
                {
                    sensRotation = 1;
                }
            }
            else if (rotation.z < 0)
            {
                Vector3 mouseXPoint = new Vector3(Input.mousePosition.x, 0, 0);

                if (dragDirection == 0)
                {
                    mouseReferenceForSens = mouseXPoint;
                }
                    
                dragDirection = 1;

                if (Vector3.Distance(mouseReferenceForSens, mouseXPoint) > 70)
                {
                    sensRotation = -1;
                }
            }

            
        }
        else
        {
            // Without a drag, emptyRotate turns at currentRotateSpeed degrees per second in the
            // sensRotation direction.
            emptyRotate.transform.Rotate(Vector3.forward * Time.deltaTime * currentRotateSpeed * sensRotation, Space.Self);
        }

        // innerCircle closes a share of the gap each frame: at 60 fps deltaTime * 5 is about
        // 0.083, roughly 8 percent; the clamp holds the factor at 1 on frames longer than 0.2 s.
        innerCircle.rotation = Quaternion.Lerp(innerCircle.rotation, emptyRotate.rotation, Mathf.Clamp01(Time.deltaTime * 5f));
    }    
}
