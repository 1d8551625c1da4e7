/*
 * Runs the player's drilling rig. Each frame it builds up heat from attached units minus fridge
 * cooling, tracks depth from the transform's y, awards diamonds at depth milestones, and steers
 * within a tilt window. FixedUpdate then pushes the rigidbody along its nose. Parts register
 * through AddUnit, AddHeat and AddCold, and their counts feed mass, power and speed. AddOre fills
 * a level bar; when the bar is full and a free grid cell exists, extension slots are spawned and a
 * level-up begins. Hitting the heat cap, or calling Surrender, ends the run with a screenshot and
 * a revive or reward panel, and Revive restores play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyDebug;

public class DrillerControl : MonoBehaviour
{
	public Texture2D screenshot;
	private Transform myTransform;
	/// <summary>
	/// Ore cost of level 0, and also the lower bound that AddOre clamps later costs to.
	/// </summary>
	private const int OreToLevelBase = 15;

    public int CurrentOre = 0;//到当前等级的矿石数

	/// <summary>
	/// Stored only in encoded form: the SumOre property encodes on write and decodes on read, so
	/// other code should always go through the property.
	/// </summary>
	private int sumOre = 0;
    public int SumOre//获取的全部
	{
		get { return Utils.Decode(sumOre); }
		set { sumOre = Utils.Encode(value); }
	}


    public int Diamond = 0;


	/// <summary>
	/// Encoded the same way as sumOre; Update rewrites it every frame from the current depth.
	/// </summary>
	private int distance = 0;
    public int Distance
	{
        get 
        {
            return Utils.Decode(distance);
        }
        set
        {
            distance = Utils.Encode(value);
        }
       
    }

    /// <summary>
    /// Clamped to 0..MaxHeat in every Update, and reaching MaxHeat calls BeDestroy.
    /// </summary>
    public float CurrentHeat = 0; //当前的热度和外面的加热有关

    public float HeatPercent
    {
        get { return CurrentHeat / MaxHeat; }
    }
    /// <summary>
    /// Heat per second from units and cooling per second from fridges; CurrentHeat rises only while
    /// UnitsHeat is larger than FridgeCold.
    /// </summary>
    public float UnitsHeat = 0;
    public float FridgeCold = 0;

    public GameObject ExtensionPrefab;

    //放在Unit单位里 
	public List<GameObject> Units = new List<GameObject>();
	public List<GameObject>Engins = new List<GameObject>();
    /// <summary>
    /// Total attached parts; Start uses it as the rigidbody mass, and MoveForward uses it to scale
    /// the push.
    /// </summary>
    private int UnitsCount
    {
        get { return Units.Count + Engins.Count; }
    }

    public const float MaxHeat = 500;

    public void AddHeat(int heat)
    {
        UnitsHeat += heat;
    }

    public void AddCold(int cold)
    {
        FridgeCold += cold;
    }

    private int force = 0;

    public void AddForce(int _force)
    {
        force += _force;
    }

    private float oreRatio = 1f;
    /// <summary>
    /// Half-width in degrees of the tilt window around straight down. limitAngle keeps the clamped
    /// angle 2 degrees inside this window, so steering is still allowed on the next frame.
    /// </summary>
    private float maxAngle = 45f;
    private float limitAngle = 2f;

    public int Level = 0;

    public float OreRatio
    {
        get { return oreRatio; }
        set { oreRatio = value; }
    }

    /// <summary>
    /// Engines are told apart only by a name containing "Engine". Every part adds 1 to the mass,
    /// and speed and power are recomputed because both depend on the part counts.
    /// </summary>
    public void AddUnit(GameObject obj)
    {
        if (obj.name.Contains("Engine"))
        {
            Engins.Add(obj);
        }
        else
        {
            Units.Add(obj);
        }
        rigidbody2D.mass += 1;

        SetCurrentMaxSpeed();
        RefreshPowerPercent();
    }

    public const float maxSpeed = 4f;
    public const float minSpeed = 1.2f;
    private float currentMaxSpeed;
    private const float torque = 4000f;
    private float maxRotateSpeed = 60f;
    private float minRotateSpeed = 15f;
    private float rotateSpeed = 0f;
    public float PowerPercent = 0f;

    private void SetCurrentMaxSpeed()
    {
        // Example: 1 engine and 5 units gives 1*3/5*4 = 2.4, which is already inside 1.2..4.
        currentMaxSpeed = Engins.Count * 3f / Units.Count * maxSpeed;
        currentMaxSpeed = Mathf.Clamp(currentMaxSpeed, minSpeed, maxSpeed);
    }

    private void RefreshPowerPercent()
    {
        // Example: EngineLevel 1, 5 units and 1 engine gives 3/5*1 = 0.6, which sets the power
        // warning; a second engine gives 1.2, clamped to 1, with no warning.
        PowerPercent = (MonoSingleton<PlayerInfo>.inst.player.EngineLevel+2f) / Units.Count * Engins.Count;
        PowerPercent = Mathf.Clamp01(PowerPercent);
        if(PowerPercent<=0.7f)
        {
            powerWarn = true;
        }
        else
        {
            powerWarn = false;
        }
    }

    private float currentSpeed = 0f;

    public AudioClip CollectOreSound;


    private bool isDead = false;
    private MainGameLogic m_mainGameLogic;
    private GameObject m_devourer;

    private float lastDepth = 0;

    private bool heatWarn = false;
    private bool powerWarn = false;

    void Awake()
    {
        myTransform = transform;
    }
    // Use this for initialization
    void Start()
    {
        // Objects are found by scene name; m_devourer must exist, because Update reads its
        // position every frame.
        m_mainGameLogic = GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>();
        m_devourer = GameObject.Find("Devourer");
        // Level-0 cost, set here without the 15..200 clamp that AddOre applies.
        OreToLevel = CalculateOreToLevel(Level);
        Messenger<bool>.AddListener("TurnLeft", TurnLeft);
        Messenger<bool>.AddListener("TurnRight", TurnRight);

        // Mass equals the part count, which matches the +1 per part added in AddUnit.
        rigidbody2D.mass = UnitsCount;

        SetCurrentMaxSpeed();

        SumOre = 0;
        RefreshPowerPercent();
         
    }

    void OnDestroy()
    {
        // Unsubscribing stops Messenger from calling into a destroyed driller.
        Messenger<bool>.RemoveListener("TurnLeft", TurnLeft);
        Messenger<bool>.RemoveListener("TurnRight", TurnRight);
    }

    void Update()
    {
        // Once dead, heat, steering and HUD updates stop until Revive clears isDead.
        if (isDead)
        {
            return;
        }
        if(!MonoSingleton<MainGameLogic>.inst.PauseMainGame&&Time.timeScale!=0)
        {
            // Net heat per second is scaled by the frame time, so heat does not change while
            // paused or while timeScale is 0.
            CurrentHeat += (UnitsHeat - FridgeCold) * Time.deltaTime;
        }

        // Being at least one unit above the devourer adds 10000 heat per second. At 60 fps that is
        // about 167 per frame, so MaxHeat is reached within three frames, even while paused.
        if(myTransform.position.y>=m_devourer.transform.position.y+1)
        {
            CurrentHeat += 10000 * Time.deltaTime;
        }
        	//distance
		Distance = System.Math.Max(-(int)myTransform.position.y, 0);
		// Distance was just set from depth below y = 0 (a y of -123.7 gives 123, and any y above 0
		// gives 0); it selects the ore multiplier and the diamond milestones.
		oreRatio = LoadData.inst.GetGoldRatio(Distance);
		AddDimaond();
		if(!m_mainGameLogic.PauseMainGame)
		{
			RotateDiller();
		}
        // The clamp comes after every heat source has been added, so the cap check below sees at
        // most MaxHeat.
        CurrentHeat = Mathf.Clamp(CurrentHeat, 0, MaxHeat);
        // The alarm depends only on whether units outpace fridges, not on how much heat has built
        // up.
        if (UnitsHeat > FridgeCold && Time.timeScale > 0)
        {
            AudioManager.inst.Alert(true);
            heatWarn = true;
        }
        else
        {
            AudioManager.inst.Alert(false);
            heatWarn = false;
        }
			
        	//heat limit
        if (CurrentHeat >= MaxHeat)
        {
            BeDestroy();
        }
		// The level bar is CurrentOre/OreToLevel, and the heat bar is CurrentHeat/MaxHeat.
		MonoSingleton<InGamePanel>.inst.Refresh(SumOre, Diamond, Distance, (float)CurrentOre / (float)OreToLevel, CurrentHeat / MaxHeat, oreRatio,heatWarn,powerWarn);
		
		// The S key adds 500 ore through AddOre, taking the same level-up path as collected ore.
		if(Input.GetKeyDown("s"))
		{
			AddOre(500);
		}
    } 

    public float VelocityPercent = 0f;
    private void MoveForward()
    {
        // The force grows with part count, so heavier rigs, which have mass equal to their count,
        // get a matching push.
        rigidbody2D.AddForce(-myTransform.up * 10f * UnitsCount);
        float actualCurrentMax = PowerPercent * maxSpeed;
        // Speed is kept between minSpeed and PowerPercent*maxSpeed. With PowerPercent 0.6 the cap
        // is 2.4, so a speed of 3 becomes 2.4 and VelocityPercent becomes 0.6.
        float trueVal = Mathf.Clamp(rigidbody2D.velocity.magnitude, minSpeed, actualCurrentMax);
        VelocityPercent = trueVal / maxSpeed;
        // Velocity is overwritten each step, so the rig always moves along its nose and any
        // sideways drift is dropped.
        rigidbody2D.velocity = -myTransform.up * trueVal;
    }

    private bool isTurnLeft = false;
    private bool isTurnRight = false;
    private void RotateDiller()
    {
        // Turn rate follows power but never falls below 15 degrees per second, even with no
        // engines.
        rotateSpeed = PowerPercent * maxRotateSpeed;
        rotateSpeed = Mathf.Clamp(rotateSpeed, minRotateSpeed, maxRotateSpeed);
        Vector3 tmpAngle = myTransform.localEulerAngles;
        if (tmpAngle.z < 0)
        {
            tmpAngle.z += 360;
        }
        bool isInLimit = false;
        // Rotation is applied only while z is within 315..360 or 0..45, that is, within 45 degrees
        // either side of straight down.
        if ((tmpAngle.z >= 360 - maxAngle && tmpAngle.z <= 360) || (tmpAngle.z >= 0 && tmpAngle.z <= maxAngle))
        {
            isInLimit = true;
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || isTurnRight)
        {
            if(isInLimit)
            {
                myTransform.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));
            }
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || isTurnLeft)
        {
            if (isInLimit)
            {
                myTransform.Rotate(new Vector3(0, 0, -rotateSpeed * Time.deltaTime));
            }
        }

        //check max
        tmpAngle = myTransform.localEulerAngles;
        if (tmpAngle.z < 0)
        {
            tmpAngle.z += 360;
        }
        // Angles above 180 count as tilts to one side. For example, 310 is clamped to 317 and 50
        // is clamped to 43, so the tilt never exceeds 43 degrees either way.
        if (tmpAngle.z > 180)
        {
            tmpAngle.z = Mathf.Clamp(tmpAngle.z, 360 - maxAngle + limitAngle, 360);
        }
        else
        {
            tmpAngle.z = Mathf.Clamp(tmpAngle.z, 0, maxAngle - limitAngle);
        }
        myTransform.localEulerAngles = tmpAngle;
    }

    private void BeDestroy()
    {
        // The guard stops the explosion and the panels from repeating on later frames at full
        // heat.
        if (isDead)
        {
            return;
        }
        // During the tutorial, the rig can only be destroyed at the wait-for-over step.
        if(MonoSingleton<TutorialManager>.inst.IsInTurorial)
        {
            if(MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_waitForOver)
            {
                MonoSingleton<TutorialManager>.inst.NextStep();
            }
            else
            {
                // Heat is held just under MaxHeat, so the next overheating frame calls BeDestroy
                // again.
                CurrentHeat = 499;
                return; 
            }
            
        }
        MonoSingleton<PoolManager>.inst.GetObject("Explosion", myTransform.position, Quaternion.identity);
        Messenger.Broadcast("PlayerDestroy");
        MonoSingleton<MainGameLogic>.inst.PauseMainGame = true;
        StartCoroutine("TakeScreenshot");
        // Parts are hidden but kept in their lists, so Revive can show them again.
        StartCoroutine(EnableUnits(false));
        AudioManager.inst.FadeOutMusic();
        AudioManager.inst.Alert(false);
        // The revive panel is offered only if either currency can pay for a revive; otherwise the
        // reward panel follows after the same 2-second delay.
        if (CanRevive())
            Invoke("BringRevivePanel", 2f);
        else
            Invoke("BringRewardPanel", 2f);
        isDead = true;
    }

    /// <summary>
    /// Ends the run without an explosion, without hiding parts and without offering a revive; the
    /// reward panel appears after 1 second.
    /// </summary>
    public void Surrender()
    {
        if (isDead)
            return;
        isDead = true;
        AudioManager.inst.FadeOutMusic();
        AudioManager.inst.Alert(false);
        StartCoroutine("TakeScreenshot");
        MonoSingleton<MainGameLogic>.inst.PauseMainGame = true;
        Invoke("BringRewardPanel", 1f);
    }

    private bool CanRevive()
    {
        int needGold = Constant.Revive_Gold;
        int needDiamond = Constant.Revive_Diamond;
        if (Utils.IsCanBuy(PriceType.gold, needGold) || Utils.IsCanBuy(PriceType.diamond, needDiamond))
            return true;
        return false;
    }

    private IEnumerator EnableUnits(bool enable)
    {
        // Parts are toggled only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        foreach (GameObject obj in Units)
        {
            obj.SetActive(enable);
        }
        foreach (GameObject obj in Engins)
        {
            obj.SetActive(enable);
        }
    }

    /// <summary>
    /// Undoes BeDestroy: shows the parts, unpauses, empties heat and restores timeScale to 1 before
    /// broadcasting "Revive".
    /// </summary>
    public void Revive()
    {
        MyDebug.Debug.Log("Revive");
        AudioManager.inst.PlayInGame();
        isDead = false;
        StartCoroutine(EnableUnits(true));
        MonoSingleton<MainGameLogic>.inst.PauseMainGame = false;
        CurrentHeat = 0;
        currentSpeed = 0;
        Time.timeScale = 1f;
        Messenger.Broadcast("Revive");
    }

    private void BringRewardPanel()
    {
        MonoSingleton<RewardPanel>.inst.Init();
    }

    private void BringRevivePanel()
    {
        MonoSingleton<PageControl>.inst.BringRevivePanel(true);
    }


    /// <summary>
    /// Tilt steering: the angle between the device's acceleration and down, made negative when
    /// tilted left, is approached by a deltaTime fraction each frame.
    /// </summary>
    private void MoveByMobile()
    {
        if (!m_mainGameLogic.PauseMainGame)
        {
            Vector3 dir = Input.acceleration;
            dir.z = 0;
            float angles = Vector3.Angle(dir, Vector3.down);
            if (Vector3.Dot(dir, Vector3.left) > 0)
            {
                angles = -angles;
            }
            float tmpAngles = Mathf.LerpAngle(myTransform.eulerAngles.z, angles, Time.deltaTime);
            myTransform.eulerAngles = new Vector3(0, 0, tmpAngles);
        }
    }

    void FixedUpdate()
    {
        // While paused or dead, velocity is zeroed every physics step, so the rig stops at once
        // instead of coasting.
        if (m_mainGameLogic.PauseMainGame)
        {
            rigidbody2D.velocity = Vector2.zero;
            return;
        }
        if (isDead)
        {
            rigidbody2D.velocity = Vector2.zero;
            return;
        }
        MoveForward();
    }

	public void AddOre(int _oreValue)
	{

        // The run total always grows; the level bar grows only when no level-up is in progress.
        SumOre += _oreValue;
		
		if (!m_mainGameLogic.IsLevellingUp)
		{
			CurrentOre += _oreValue;
			// RefreshExtensionPos spawns slots as a side effect, and the && makes it run only once
			// the bar is full. If it finds no free cell, the ore stays counted and the check
			// repeats on the next pickup.
			if(CurrentOre>=OreToLevel&& RefreshExtensionPos())
			{
				Level++;
                m_mainGameLogic.BeginLevelUp();
                OreToLevel = CalculateOreToLevel(Level);
                // Costs come out as 15, 18, 22, 27 and so on, then stop at 200 from the level
                // where they would pass it.
                OreToLevel = Mathf.Clamp(OreToLevel, OreToLevelBase, 200);
				CurrentOre=0;
			}
		}
		
	}

	

    private int OreToLevel=15;

    /// <summary>
    /// Each level costs 25% more than the last, truncated: 15, then 18 (18.75), then 22 (22.5). The
    /// recursion goes one call deep per level.
    /// </summary>
    private static int CalculateOreToLevel(int _level)
    {
        if (_level == 0)
        {
            return OreToLevelBase;
        }
        else
        {
            int pastOreNeed = CalculateOreToLevel(_level - 1);
            return (int)(pastOreNeed + pastOreNeed * 0.25f);
        }
    }

    const string KeyFormat = "x{0}y{1}";

    private List<string> extenstionPos = new List<string>();
    /// <summary>
    /// Collects candidate grid cells next to every part, removes those already occupied, and places
    /// an "Extension" from the pool on each remaining cell. It returns false when no cell is free.
    /// </summary>
    public bool RefreshExtensionPos()
    {
        extenstionPos.Clear();

        List<GameObject> allObj = new List<GameObject>();
        allObj.AddRange(Units);
        allObj.AddRange(Engins);

        for (int i = 0; i < allObj.Count; i++)
        {
            Transform tmpOne = allObj[i].transform;
            // Casting truncates toward zero, so 0.6 and -0.6 both map to cell 0.
            int x = (int)tmpOne.localPosition.x;
            int y = (int)tmpOne.localPosition.y;

            // Drill parts offer only the cell above them; all other parts offer the cells to the
            // left, right, above and below.
            if (!tmpOne.name.Contains("Drill"))
            {
                string left = string.Format(KeyFormat, GetExtPosX(x - 1), GetExtPosY(y));
                string right = string.Format(KeyFormat, GetExtPosX(x + 1), GetExtPosY(y));
                string top = string.Format(KeyFormat, GetExtPosX(x), GetExtPosY(y + 1));
                string down = string.Format(KeyFormat, GetExtPosX(x), GetExtPosY(y - 1));

                // Contains checks keep each key once, even when two parts share a neighbour.
                if (!extenstionPos.Contains(left))
                {
                    extenstionPos.Add(left);
                }
                if (!extenstionPos.Contains(right))
                {
                    extenstionPos.Add(right);
                }
                if (!extenstionPos.Contains(top))
                {
                    extenstionPos.Add(top);
                }
                if (!extenstionPos.Contains(down))
                {
                    extenstionPos.Add(down);
                }
            }
            else
            {
                string top = string.Format(KeyFormat, GetExtPosX(x), GetExtPosY(y + 1));
                if (!extenstionPos.Contains(top))
                {
                    extenstionPos.Add(top);
                }
            }

        }
        // Occupied cells are dropped here. This includes a neighbour clamped back onto its own
        // part, such as the right neighbour of a part at x = 3.
        for (int i = 0; i < allObj.Count; i++)
        {
            Transform tmpOne = allObj[i].transform;
            int x = (int)tmpOne.localPosition.x;
            int y = (int)tmpOne.localPosition.y;
            string tmpStr = string.Format(KeyFormat, x, y);
            if (extenstionPos.Contains(tmpStr))
            {
                extenstionPos.Remove(tmpStr);
            }
        }

        if (extenstionPos.Count == 0)
        {
            return false;
        }
        foreach (string key in extenstionPos)
        {
            int xStartPos = key.IndexOf('x');
            int yStartPos = key.IndexOf('y');
            // Example: for "x-1y2", x is at index 0 and y at index 3, so xValue is "-1" and yValue
            // is "2".
            string xValue = key.Substring(xStartPos + 1, yStartPos - xStartPos - 1);
            string yValue = key.Substring(yStartPos + 1);

            float x = float.Parse(xValue);
            float y = float.Parse(yValue);

            GameObject newExtension = MonoSingleton<PoolManager>.inst.GetObject("Extension");
            // Slots are parented to the rig so they move and rotate with it.
            newExtension.transform.parent = myTransform;
            newExtension.transform.localPosition = new Vector3(x, y, 0);
            newExtension.transform.localRotation = Quaternion.identity;
        }
        return true;
    }

    private int GetExtPosX(int val)
    {
        // Slot cells are limited to x in -3..3 and y in -3..5.
        return Mathf.Clamp(val, -3, 3);
    }
    private int GetExtPosY(int val)
    {
        return Mathf.Clamp(val, -3, 5);
    }


    private void TurnLeft(bool isPress)
    {
        isTurnLeft = isPress;
    }

    private void TurnRight(bool isPress)
    {
        isTurnRight = isPress;
    }

    private int lastDistance = 0;
    private void AddDimaond()
    {
        // Milestones fall every 200 of depth up to 3800. Crossing 200 gives nothing, 400 to 800
        // give 2 each, and 1000 and deeper give 3. The break awards only the first milestone
        // crossed in a frame; for example, going from 390 to 405 gives +2.
        for (int i = 1; i < 20; i++)
        {
            int tmpDis = i * 200;
            if (Distance >= tmpDis && lastDistance < tmpDis)
            {
                if (i > 1)
                {
                    int rate = 2;
                    if (i > 4)
                    {
                        rate = 3;
                    }
                    Diamond += rate;
                    if (rate > 0)
                        MonoSingleton<TextPanel>.inst.ShowDiamond("+ " + rate);
                }

                break;
            }
        }

        lastDistance = Distance;
    }

    private IEnumerator TakeScreenshot()
    {
        // The devourer is hidden for the capture and shown again afterwards.
        m_devourer.SetActive(false);
        // ReadPixels needs the frame to be fully rendered, so the read waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        int height = Screen.height;
        int width = Screen.width;
        float ratio = 1f * height / width;
        int texWidth = 400;
        // The width is fixed at 400 and the screen aspect is kept; a 1920x1080 screen gives
        // 400x225.
        int texHeight = (int)(ratio * texWidth);
        // The previous capture is destroyed first, so repeated deaths do not pile up textures.
        if (screenshot != null) Destroy(screenshot);
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenshot = tex;
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        TextureScale.Bilinear(tex, texWidth, texHeight);
        m_devourer.SetActive(true);
    }
}
