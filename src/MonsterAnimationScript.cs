using UnityEngine;

[System.Serializable]
///
/// This script contains functions that can be used to animate a sprite.
///
public class MonsterAnimationScript : MonoBehaviour {
    //variables related to sprite sheet calculations
    private int initRowNumber = 0;
    /// <summary>
    /// Each array is indexed by animation ID (0 attack, 1 dead, 2 move, 3 standby), so all four
    /// must have an entry for every ID used.
    /// </summary>
    public Texture[] mTextures;
    public int[] mColCounts;
    public int[] mRowCounts;
    public int[] mTotalCells;
    //variables related to sprite sheet calculations that must be stored between
    //successive calls to SetSpriteAnimation method
    private int mIndex = 0;
    protected bool isInitial;
    protected string lastTextureName;
    protected bool stopAnimation;

    /// <summary>
    /// The current clip's grid, set by ResetAnimationParams and read on every Update.
    /// </summary>
    private int colCount;

    private int rowCount;

    private int totalCells;

    private Vector2 mOffset;
    //通用動畫
    [System.NonSerialized]
    public const int ANIMATION_ATTACK = 0;
    [System.NonSerialized]
    public const int ANIMATION_DEAD = 1;
    [System.NonSerialized]
    public const int ANIMATION_MOVE = 2;
    [System.NonSerialized]
    public const int ANIMATION_STANDBY = 3;

    private Vector2 mCellSize;

    private int mCurrentAnimId;

    protected float mTime;

    private float mFPS;
    // Use this for initialization
    public MonsterAnimationScript()
    {
        // -1 matches no animation ID, so the first ChangeAnimation call always loads a texture and
        // grid.
        mCurrentAnimId = -1;
        mFPS = 10f;
    }

    public virtual  void Awake()
    {
        mTime = Time.time;
        // Starts on the attack clip (ID 0) so the grid fields hold values before the first Update.
        ChangeAnimation(ANIMATION_ATTACK);
    }

    public virtual  void OnEnable()
    {
        // Re-enabling restarts the clip from frame 0 rather than jumping ahead by the time spent
        // disabled.
        mTime = Time.time;
    }

    /// <summary>
    /// Function to establish a spriteSheet structure where the user can only control
    /// the number of columns, number of rows, total number of sprites, and the animation
    /// speed(frames per second), also include only 4 motions.
    /// </summary>
    public virtual  void Update()
    {
        UpdateAnimation(colCount, rowCount, totalCells);
    }

    /// <summary>
    /// colCount, rowCount and totalCells must be above zero, or the modulo and division throw or
    /// scale by infinity.
    /// </summary>
    public virtual  void UpdateAnimation(int colCount, int rowCount, int totalCells)
    {
        //判斷是不是在Dead的時候
        if (mCurrentAnimId == ANIMATION_DEAD && mIndex == totalCells - 1)
            return;

        //calculate index
        mIndex = (int)((Time.time - mTime) * mFPS);

        //repeat when exhausting all cells
        mIndex = mIndex % totalCells;

        //split into horizontal and vertical index
        int uIndex = mIndex % colCount;
        // Example: 4 columns, frame 6 gives u 2, v 1, i.e. third cell of the second row.
        int vIndex = mIndex / colCount;

        //calculate offset
        mCellSize = new Vector2(1.0f/ colCount, 1.0f / rowCount);

        renderer.material.SetTextureScale("_MainTex", mCellSize);
        // Rows are counted from the top, but UV v grows upward, so the offset is taken down from
        // 1.
        mOffset = new Vector2(uIndex * mCellSize.x, 1f - mCellSize.y - vIndex * mCellSize.y);

        renderer.material.SetTextureOffset("_MainTex", mOffset);
    }

    public virtual  void ChangeAnimation(int animationID)
    {
        // Asking again for the running clip does not restart it.
        if (mCurrentAnimId == animationID)
            return;
        mCurrentAnimId = animationID;
        Texture newTexture = mTextures[animationID];

        renderer.material.SetTexture("_MainTex", newTexture);

        ResetAnimationParams(mColCounts[animationID],mRowCounts[animationID],mTotalCells[animationID]);
    }

    public virtual  void ResetAnimationParams(int colCount, int rowCount, int totalCells)
    {
        //Reset indexs to 0
        this.colCount = colCount;
        this.rowCount = rowCount;
        this.totalCells = totalCells;
        mIndex = 0;
        mTime = Time.time;
    }

    public virtual  float GetAnimationLength(int animType)
    {
        // Example: 12 cells at 10 fps lasts 1.2 seconds.
        return mTotalCells[animType] / mFPS;
    }
}
