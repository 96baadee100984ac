using UnityEngine;

////The PNGAnimationScript class can be used to define sprite animation logic that
////depends on the set parameters listed in the "Inspector" pannel while the game is played.
////Parameters that can be changed include the number of columns and rows in the texture, the
////total number of sprites, and the PNG animation speed.  The parameters entered into the "Inspector"
////pannel can then be used in conjungtion with different states to fully define sprite animation.

[System.Serializable]
///
/// This script contains functions that can be used to animate a sprite.
///
public class PNGAnimationScript : MonoBehaviour
{
    /// <summary>
    /// colCount, rowCount, totalCells and fps are set in the Inspector; the first three must be
    /// above zero.
    /// </summary>
    public int colCount;
    public int rowCount;
    //The initial row number, minimum value is 0
    private int initRowNumber = 0;
    //The initial column number, minimum value is 0
    private int initColNumber = 0;
    //The total sprites that are used to make the animation
    public int totalCells;
    //The frame rate
    public int fps;
    //The texture we want to use as the sprite sheet
    public Texture texture;
    //variables related to sprite sheet calculations that must be stored between
    //successive calls to SetSpriteAnimation method
    [System.NonSerialized]
    public static int index = 0;
    /// <summary>
    /// Lower-left UV corner of the current cell on the sheet.
    /// </summary>
    protected Vector2 mOffset;
    protected bool isInitial;
    protected float time;
    protected string lastTextureName;
    protected bool stopAnimation;
    public  virtual void Awake()
    {
        // Frame 0 is the frame shown when the object wakes; elapsed time counts from here.
        time = Time.time;
    }

    public  virtual void OnEnable()
    {
        // Each enable restarts the animation, which pooled or re-shown effects rely on.
        time = Time.time;
    }

    /// <summary>
    /// Function to establish a spriteSheet structure where the user can control the
    /// number of columns, number of rows, total number of sprites, the starting column
    /// and the starting row.
    /// </summary>
    public  virtual void Update()
    {
        // The sheet is repositioned every frame from elapsed time, so playback speed does not
        // depend on frame rate.
        SetSpriteAnimation(colCount, rowCount, initRowNumber, initColNumber, totalCells, fps);
    }
    ///
    /// <summary>
    /// This sets the required member variables, then moves the spriteSheet
    /// to the position of the sprite we wish to use.
    /// 
    /// </summary>
    /// <param name="colCount"> the number of columns in spriteSheet </param>
    /// <param name="rowCount"> the number of rows in spriteSheet </param>
    /// <param name="initRowNumber"> the number of the initial row </param>
    /// <param name="initColNumber"> the number of the initial column </param>
    /// <param name="totalCells"> the total number of sprites </param>
    /// <param name="fps"> the number of frames per second </param>
    public  virtual void SetSpriteAnimation(int colCount, int rowCount, int initRowNumber, int initColNumber, int totalCells, int fps)
    {
        //calculate index
        index = (int)((Time.time - time) * fps);
        //repeat when exhausting all cells
        index = index % totalCells;
        //split into horizontal and vertical index
        Vector2 vCellSize = new Vector2(1.0f / colCount, 1.0f / rowCount);
        // Example: 5 columns, index 7 gives u 2, v 1.
        int uIndex = index % colCount;
        int vIndex = index / colCount;
        // Cell rows count down from the top of the image while v counts up, so the row offset is
        // taken from 1 minus one cell height.
        mOffset = new Vector2((uIndex + initColNumber) * vCellSize.x, 1f- vCellSize.y - (vIndex + initRowNumber) * vCellSize.y);
        //build offset
        //v coordinate is the bottom of the image in opengl so we need to invert.

        renderer.material.SetTextureOffset("_MainTex", mOffset);
        renderer.material.SetTextureScale("_MainTex", vCellSize);

    }
}
