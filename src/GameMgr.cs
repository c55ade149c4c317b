/*
 * Runs one course on a generated terrain: StartGame or startFreeRun builds the Generator, places
 * the player, spawns checkpoint objects with their minimap markers, draws the minimap and starts a
 * timed countdown. While isStart is set, Update runs the play timer, moves the player through
 * unityPlayerMove, rotates the minimap, shows or hides the player icon, and on terrain 0 drives
 * the chutrial message sequence. Each checkpoint object calls back into GetCollision, which
 * accepts posts only in order and calls FinishGame once the last is reached. FinishGame records
 * statistics and the best time in UserData and opens a result window whose close calls returnMenu.
 * StopGame pauses by clearing isStart and asks through SelectWindow whether to resume or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameMgr : MonoBehaviour {

    /// <summary>
    /// World units per terrain grid cell: grid coordinates are multiplied by it to get world x/z
    /// and world positions are divided by it to get grid cells; it is computed once from
    /// Generator.scale.
    /// </summary>
    public static float tzoom = 4.0f / Generator.scale;

	public GameObject BaseCanvas;
	
	public GameObject MapWindow;

	public GameObject Tab;

	public Terrain Target;   

	/// <summary>
	/// Terrain generator for the current run, created in StartGame or startFreeRun; its GetHeight
	/// values are multiplied by 128 everywhere in this class to get a world y.
	/// </summary>
	private Generator mgr;

	public GameObject Player;

   	public RawImage maptex;
    
	private Displaytexture Cmap;

	public Text tx_timer;

	public RectTransform playericon;

    public Fade Fade;

    public GameObject LoadingWindow;

    /// <summary>
    /// Per-run state: course and terrain ids, current grid cell, index of the next checkpoint, time
    /// spent standing still and the play timer.
    /// </summary>
    public RealTimeData pl;

	StageData sData;

	public static GameMgr instance;

	/// <summary>
	/// True while a run is active and not paused; Update does nothing while it is false, and
	/// StopGame clears it to pause.
	/// </summary>
	public bool isStart;

	/// <summary>
	/// Set only when the countdown reaches "Go!"; it gates player position reads, the chutrial
	/// sequence and StopGame.
	/// </summary>
	public bool isRaceStart;

	public Slider distanceSlider;

	/// <summary>
	/// When true, the minimap follows the player and the icon is drawn; it is forced on for free
	/// run and courses below 3, and otherwise set after standing still for more than 7 seconds.
	/// </summary>
	public bool isPlayerIcondisplay;

	public bool isfreerun;
    
	/// <summary>
	/// postObj holds world objects (checkpoints, chutrial panel), circleObj the minimap markers
	/// including the start triangle, lineObj the minimap connectors; returnMenu destroys every
	/// entry of all three.
	/// </summary>
	public List<GameObject> postObj;

	public List<GameObject> circleObj;

	public List<GameObject> lineObj;

	public bool isunderCam;

	chutrialMgr chutrial;

    /// <summary>
    /// Position the icon is parked at when it should not be visible; Update resets the icon to it
    /// every frame before deciding whether to show it.
    /// </summary>
    private Vector3 DefaultPlayerIconanchoredPosition = new Vector3(-300, -300, 0);

    /// <summary>
    /// Index 0 receives the best time and index 1 this run's time, both formatted by TimetoString,
    /// for ResultWindow.
    /// </summary>
    string[] Resulttext = new string[2];

    // Use this for initialization
    void Start () {

		// The static instance stays null until this Start has run, so other scripts must not read
		// it earlier.
		instance = this.GetComponent<GameMgr>();

        // When no icon is assigned, a cursor prefab is created as a child of the minimap image so
        // its anchored position uses the map's coordinates.
        if(playericon==null){
			playericon = ((GameObject)Instantiate(Resources.Load ("Prefabs/cursor") ,maptex.GetComponent<RectTransform>())).GetComponent<RectTransform>();

		}
        
	}

	/// <summary>
	/// Loads the course's point list for the given terrain and course: index 0 is the start and the
	/// last index is the goal; pos[1] is read for the start arrow, so the list needs at least two
	/// points.
	/// </summary>
	public void StartGame(int terrainid, int courceid)
    {
        // A fresh chutrialMgr per race makes the chutrial steps start over from zero.
        chutrial = new chutrialMgr();

        isfreerun = false;

        isStart = true;

        MapWindow.SetActive(true);
    
		pl = new RealTimeData(courceid,terrainid);

		mgr = new Generator(Target,terrainid);

        sData = new StageData(Master.ist.CourseData[terrainid].CorsePostLis[courceid].postPos);

        // postnum counts every point including the start; GetCollision treats reaching this value
        // as the goal.
        sData.postnum = Master.ist.CourseData[terrainid].CorsePostLis[courceid].postPos.Count;

        // Grid x/y of the start point become world x/z through tzoom, and the height comes from
        // the generator times 128.
        Player.transform.position = new Vector3(sData.pos[0].x * tzoom, mgr.GetHeight((int)sData.pos[0].x,(int)sData.pos[0].y) * 128f, sData.pos[0].y * tzoom);


        postObj = new List<GameObject>();

        circleObj = new List<GameObject>();

        lineObj = new List<GameObject>();

        // The start triangle is rotated toward the first checkpoint: with pos[0]=(10,10) and
        // pos[1]=(20,20), Atan2(10,10) gives 45 degrees.
        GameObject triangle = (GameObject)Instantiate(Resources.Load ("Prefabs/triangle") ,maptex.GetComponent<RectTransform>());

        triangle.GetComponent<RectTransform>().anchoredPosition = GetViewPos(sData.pos[0].x,sData.pos[0].y);
            
            float angle = Mathf.Atan2(sData.pos[1].y - sData.pos[0].y, sData.pos[1].x - sData.pos[0].x);

            angle = angle * Mathf.Rad2Deg;

            triangle.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 1), angle);

            circleObj.Add(triangle);

        // Index 0 is skipped; every later point gets a world checkpoint object with id i, a
        // minimap circle labelled i, and possibly a connector from the previous point.
        for (int i = 0; i < sData.pos.Count; i++)
        {
            if (i == 0) { continue; }
            
            //チェックポイント
            SetStartObj(sData.pos[i].x, sData.pos[i].y,i);


            GameObject obj = (GameObject)Instantiate(Resources.Load ("Prefabs/circle"),maptex.GetComponent<RectTransform>());

            // The last point is the goal: it uses the circle2 sprite and, below, gets an empty
            // label.
            if (i == sData.pos.Count - 1) {
                obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/circle2");
            }

            obj.GetComponent<RectTransform>().GetChild(0).GetComponent<Text>().text = "" + i;
            
            if (i == sData.pos.Count - 1) {
        　　　　　　obj.GetComponent<RectTransform>().GetChild(0).GetComponent<Text>().text = "";
            }
            
            obj.GetComponent<RectTransform>().anchoredPosition = GetViewPos(sData.pos[i].x,sData.pos[i].y);
            
            circleObj.Add(obj);
            
            if (i > 0) {
                // lineDistance is twice the grid distance, matching the two map units per cell of
                // GetViewPos. A connector is drawn only when the segment exceeds 9 cells, scaled
                // to length minus 9. Example: points (0,0) and (30,40) give distance 50,
                // lineDistance 100, x scale 41, centred at map position (30,40).
                float lineDistance = 2.0f * Mathf.Sqrt(Mathf.Pow((sData.pos[i].x - sData.pos[i - 1].x), 2) + Mathf.Pow((sData.pos[i].y - sData.pos[i - 1].y), 2));
                
                if ((lineDistance / 2.0f - 9) > 0) {
                    float lineAngle =  Mathf.Atan2(sData.pos[i].y - sData.pos[i - 1].y, sData.pos[i].x - sData.pos[i - 1].x);
                    
                    lineAngle = lineAngle * Mathf.Rad2Deg;

                    GameObject line = (GameObject)Instantiate(Resources.Load ("Prefabs/line") ,maptex.GetComponent<RectTransform>());

                    line.GetComponent<RectTransform>().anchoredPosition = GetViewPos((sData.pos[i].x + sData.pos[i - 1].x) / 2.0f, (sData.pos[i].y + sData.pos[i - 1].y) / 2.0f);

                    line.GetComponent<RectTransform>().localScale = new Vector2(lineDistance / 2.0f - 9,1+0.3f);
                    
                    line.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 1), lineAngle);
                    
                    lineObj.Add(line);

                }
            }
            
        }

       // The chutrial panel exists only on terrain 0.
       if(terrainid == 0)
       {
           setChutrialObj(courceid);
       }
       
        Cmap = new Displaytexture();

		Cmap.GenerateMap(maptex,terrainid);

        distanceSlider.gameObject.SetActive(true);
        distanceSlider.value = 0;
        
        PlayerBackCam.instance.setInitialCam();

        // The back camera is limited to the lower 70% of the screen; StopEndGame and returnMenu
        // restore the full viewport.
        PlayerBackCam.instance.GetComponent<Camera>().rect = new Rect(0, 0, 1, 0.7f);
        
        // The race itself begins four seconds later, when the countdown sets isRaceStart.
        startCount();

	}

    /// <summary>
    /// Places a textured panel in the world for a course; positions are world x/z per course id,
    /// with course 0 at (2.4, 5). They are divided by tzoom to look up the ground height, and 1.4
    /// is added to raise the panel. EvalTree tests the same coordinates. The panel goes into
    /// postObj so returnMenu destroys it.
    /// </summary>
    void setChutrialObj(int courceid)
    {
        Vector3 panelRotation = new Vector3(0.0f,-190f , 0.0f);
        
        float panelX = 2.4f;

        float panelZ = 5f;

        if(courceid == 1)
        {
            panelX = 202.4f;
            panelZ = 53f;
        }

        if(courceid == 2)
        {
            panelX = 242.4f;
            panelZ = 83f;
        }

        if(courceid == 3)
        {
            panelX = 32.4f;
            panelZ = 207f;
        }

        Texture panelTexture = Resources.Load("Textures/ChutrialTexture/Chut" + courceid) as Texture;

        int xx = (int)Mathf.Floor(panelX / tzoom);
        int yy = (int)Mathf.Floor(panelZ / tzoom);

        Vector3 position = new Vector3(panelX,mgr.GetHeight(xx,yy) *128+1.4f,panelZ);

        GameObject obj = Instantiate(
            (GameObject)Resources.Load("Prefabs/Panel"),
            position,
            Quaternion.identity);
        obj.GetComponent<Transform>().Rotate(panelRotation);
        obj.GetComponent<Transform>().GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = panelTexture;

        postObj.Add(obj); 
    }


    /// <summary>
    /// Step machine for course 0 with two counters: chutrialStep counts messages shown,
    /// befchutrialStep counts messages dismissed. When they are equal a new message is shown and
    /// chutrialStep advances. Each block below then waits for its condition and starts a timed
    /// coroutine that destroys the message and advances befchutrialStep; isPlay keeps a second
    /// coroutine from starting meanwhile. Nothing runs before the race starts.
    /// </summary>
    void ChutrialOrder(int courceid)
    {
        Debug.Log("chutrialStep:" + chutrial.chutrialStep+"  befchutrialStep:"+chutrial.befchutrialStep);
        if (!isRaceStart)
        {
            return;
        }

        if(courceid == 0)
        {
            // Movement input is cleared every frame until the second message is shown; Update
            // calls this before Move, so the player cannot move yet.
            if(chutrial.chutrialStep < 2)
            {
                unityPlayerMove.instance.inputVertical = 0;
                unityPlayerMove.instance.inputHorizontal = 0;
            }
            
            // Dismissal of the step-2 message waits for horizontal input greater than zero, then
            // holds the message for three seconds.
            if(chutrial.befchutrialStep == 1 && chutrial.chutrialStep == 2 && unityPlayerMove.instance.inputHorizontal > 0 && chutrial.isPlay == false)
            {
                StartCoroutine(DelayMethod(3, delegate () {
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                    Destroy(chutrial.messagewin);

                }));

                chutrial.isPlay = true;
            }

             // This step waits for forward input before its five-second hold.
             if(chutrial.befchutrialStep == 2 && chutrial.chutrialStep == 3 && !chutrial.isPlay && unityPlayerMove.instance.inputVertical > 0)
            {
                StartCoroutine(DelayMethod(5, delegate () {
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                    Destroy(chutrial.messagewin);
                }));

                chutrial.isPlay = true;
            }

             // Steps 4 to 7 need no input; each message stays for seven seconds.
             if(chutrial.befchutrialStep == 3 && chutrial.chutrialStep == 4 && !chutrial.isPlay)
            {
                StartCoroutine(DelayMethod(7, delegate () {
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                    Destroy(chutrial.messagewin);
                }));

                chutrial.isPlay = true;
            }

             if(chutrial.befchutrialStep == 4 && chutrial.chutrialStep == 5 && !chutrial.isPlay)
            {
                StartCoroutine(DelayMethod(7, delegate () {
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                    Destroy(chutrial.messagewin);
                }));

                chutrial.isPlay = true;
            }

            if(chutrial.befchutrialStep == 5 && chutrial.chutrialStep == 6 && !chutrial.isPlay)
            {
                StartCoroutine(DelayMethod(7, delegate () {
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                    Destroy(chutrial.messagewin);
                }));

                chutrial.isPlay = true;
            }

            if(chutrial.befchutrialStep == 6 && chutrial.chutrialStep == 7 && !chutrial.isPlay)
            {
                StartCoroutine(DelayMethod(7, delegate () {
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                    Destroy(chutrial.messagewin);
                }));

                chutrial.isPlay = true;
            }

            // This step waits until checkpoint 1 has been taken, that is nextpostNo above 1.
            if(chutrial.befchutrialStep == 7 && chutrial.chutrialStep == 8 && !chutrial.isPlay && pl.nextpostNo > 1)
            {
                StartCoroutine(DelayMethod(1, delegate () {
                    Destroy(chutrial.messagewin);
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;

                }));
                chutrial.isPlay = true;
            }

            if(chutrial.befchutrialStep == 8 && chutrial.chutrialStep == 9 && !chutrial.isPlay)
            {
                StartCoroutine(DelayMethod(4, delegate () {
                    Destroy(chutrial.messagewin);
                    chutrial.befchutrialStep ++;
                    chutrial.isPlay = false;
                }));

                chutrial.isPlay = true;
            }

            // While a shown message is not yet dismissed, no new message is shown.
            if(chutrial.befchutrialStep != chutrial.chutrialStep)
            {
                return;
            }


            // The first message schedules its own five-second removal without setting isPlay.
            if(chutrial.chutrialStep == 0)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("ヤマをあなどるとキケンだぞ！\n まずはそうさのしかたをおぼえるんだ！",20);

                StartCoroutine(DelayMethod(5, delegate () {
                    Destroy(chutrial.messagewin);
                    chutrial.befchutrialStep ++;
                    return;
                }));
            }

            else if(chutrial.chutrialStep == 1)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("まずは左右をみわたせ！\n 画面を左右にかたむけるか端をタップせよ！",20);


            }

            else if(chutrial.chutrialStep == 2)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("いいぞ！その調子！\nつぎは画面をタップするかマエにかたむけてすすむんだ！",20);
            }

            else if(chutrial.chutrialStep == 3)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("思い通りに移動できるようになったかな？",20);

            }

            else if(chutrial.chutrialStep == 4)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("つぎはウエにちゅうもく！\nここに地図が表示されるぞ！",20);
            }

            else if(chutrial.chutrialStep == 5)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("タイムアタックのモクテキは地図にえがかれた円を順番に回ることだ！",20);
            }

            else if(chutrial.chutrialStep == 6)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("ちなみに現在地は赤いマークだぞ！\n難しくなるとたまにしか表示されないぞ",20);
            }

            else if(chutrial.chutrialStep == 7)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("それじゃ1と描かれた円に向かってみよう\nオレンジと白の物体にふれるんだ！",20);
            }

            else if(chutrial.chutrialStep == 8)
            {
                chutrial.chutrialStep ++;
                chutrial.messagewin = DisplayupperMessage("その調子！これでキホンはおわり！\nゴールへむかえ！！!",20);
            }

            else if (chutrial.chutrialStep == 9)
            {
                   
            }
            

        }
    }
    
    /// <summary>
    /// Shows a message under BaseCanvas that destroys itself when clicked; its text sits at the
    /// grandchild of the prefab root.
    /// </summary>
    GameObject DisplayButtonMessage(string messagetext , int fontsize = 27)
    {
        GameObject messageObj = (GameObject)Instantiate(Resources.Load ("Prefabs/pushDestroymessage") ,BaseCanvas.GetComponent<RectTransform>());

        TMPro.TextMeshProUGUI messageText = messageObj.GetComponent<RectTransform>().GetChild(0).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>();
        
        messageText.text = messagetext;
        
        messageText.fontSize = fontsize;
        
        messageObj.GetComponent<Button>().onClick.AddListener(() => {
            Destroy(messageObj);
        }
        );

        return messageObj;
    }

    /// <summary>
    /// Shows a message that does not remove itself; the caller keeps the object and destroys it, as
    /// ChutrialOrder does through messagewin.
    /// </summary>
    GameObject DisplayupperMessage(string messagetext , int fontsize = 27)
    {
        GameObject messageObj = (GameObject)Instantiate(Resources.Load ("Prefabs/message") ,BaseCanvas.GetComponent<RectTransform>());

        TMPro.TextMeshProUGUI messageText = messageObj.GetComponent<RectTransform>().GetChild(0).GetComponent<TMPro.TextMeshProUGUI>();
        
        messageText.text = messagetext;
        
        messageText.fontSize = fontsize;
        
        return messageObj;
    }

    /// <summary>
    /// Scales the grid point to world units and returns true when it lies within 6 units of the
    /// chutrial panel of the current course on terrain 0. For course 1 the centre is (y 53, x 202),
    /// so a world y of 55 passes and 59 fails. Note that y comes first.
    /// </summary>
    public bool EvalTree(float y,float x)
    {
        y *= tzoom;
        x *= tzoom;

        if (pl.courceid == 0 && pl.terrainid == 0)
        {
            if (isRange(5, y) && isRange(2, x))
            {
                return true;
            }
        }


        else if (pl.courceid == 1 && pl.terrainid == 0)
        {
            if (isRange(53, y) && isRange(202, x))
            {
                return true;
            }
        }
        

        else if (pl.courceid == 2 && pl.terrainid == 0)
        {
            if (isRange(83, y) && isRange(242, x))
            {
                return true;
            }
        }

        else if (pl.courceid == 3 && pl.terrainid == 0)
        {
            if (isRange(207, y) && isRange(32, x))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The first argument is the centre of an open interval of ±6: isRange(5, 10.9) is true,
    /// isRange(5, 11) is false.
    /// </summary>
    bool isRange(float min, float value)
    {
        float margin = 6;
        
        if (min - margin < value && min + margin > value)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// フリー走行です。
    /// </summary>
    public void startFreeRun(int terrainid)
    {
       // Free run has no checkpoints: the player starts at grid (0,0), the progress slider is
       // hidden, and isfreerun keeps the chutrial sequence from running even though pl gets course
       // id 0.
       isfreerun = true;

       MapWindow.SetActive(true);
    
	   isStart = true;
    
	   pl = new RealTimeData(0,terrainid);

       mgr = new Generator(Target,terrainid);

        // The lists are created empty so returnMenu can still iterate them after a free run.
        postObj = new List<GameObject>();
        
        circleObj = new List<GameObject>();

        lineObj = new List<GameObject>();

        Player.transform.position = new Vector3(0f * tzoom, mgr.GetHeight(0,0) * 128f, 0f * tzoom);

        Cmap = new Displaytexture();

		Cmap.GenerateMap(maptex,terrainid);
        
        PlayerBackCam.instance.setInitialCam();

        PlayerBackCam.instance.GetComponent<Camera>().rect = new Rect(0, 0, 1, 0.7f);

        distanceSlider.gameObject.SetActive(false);

        startCount();

    }

    
    /// <summary>
    /// カウント開始
    /// </summary>
    private void startCount()
   {
        // The closures share i: the texts at 1 and 2 seconds show 3 and 2, and at 3 seconds 1. If
        // isStart was cleared by 3 seconds the text is removed early, and at 4 seconds the race is
        // not started.
        int i = 3;

        GameObject countTex = (GameObject)Instantiate(Resources.Load ("Prefabs/CountText") ,BaseCanvas.GetComponent<RectTransform>());

        StartCoroutine(DelayMethod(1, delegate () {

            countTex.GetComponent<TMPro.TextMeshProUGUI>().text = string.Empty + i--;
            
        }));

        StartCoroutine(DelayMethod(2, delegate () {

            countTex.GetComponent<TMPro.TextMeshProUGUI>().text = string.Empty + i--;

        }));

        StartCoroutine(DelayMethod(3, delegate () {

            if(isStart)
            {
              countTex.GetComponent<TMPro.TextMeshProUGUI>().text = string.Empty + i--;
            }

            if(!isStart)
            {
                Destroy(countTex.gameObject);
            }
            
        }));
        
        // This is where the race starts: isRaceStart is set and the play timer's countStart is
        // called.
        StartCoroutine(DelayMethod(4, delegate () {

            if(isStart)
            {
                isRaceStart = true;

                pl.playtime.countStart();

                countTex.GetComponent<TMPro.TextMeshProUGUI>().text = "Go!";
            
                if(!isStart)
                {
                    Destroy(countTex.gameObject);
                }
            }

            else
            {
                isRaceStart = false;
                
            }

        }));
        

        StartCoroutine(DelayMethod(5, delegate () {
             
                Destroy(countTex.gameObject);
            
        })); 
   }

    /// <summary>
    /// Runs the action once after waitTime seconds; it runs as a coroutine on this component.
    /// </summary>
    IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    /// <summary>
    /// Converts grid coordinates to minimap anchored positions at two units per cell, the same
    /// factor Update uses for the player icon.
    /// </summary>
    private Vector3 GetViewPos(float x,float y)
    {
        Vector3 pos = new Vector3(x * 2, y * 2, 0);
        return pos;
    }

    /// <summary>
    /// Clamps the point into the grid before the height lookup: negative values become 0, and
    /// values at or past the size become size minus 2. With sizex 256, x=300 becomes 254. The
    /// spawned object reports touches to GetCollision with its id.
    /// </summary>
    void SetStartObj(float x, float y, int id)
    {
        if (x < 0) { x = 0; }
        if (y < 0) { y = 0; }
        if (x >= mgr.data.sizex) { x = mgr.data.sizex - 2; }
        if (y >= mgr.data.sizey) { y = mgr.data.sizey - 2; }

        float height = mgr.GetHeight((int)x, (int)y);

        GameObject obj = Instantiate(
            (GameObject)Resources.Load("Prefabs/Obj"),
            new Vector3(x * tzoom, height * 128, y * tzoom),
            Quaternion.identity);


        obj.GetComponent<ObjectInfo>().id = id;

        obj.GetComponent<ObjectInfo>().delegateMethod = GetCollision;

        obj.GetComponent<ObjectInfo>().player = Player;

        postObj.Add(obj);
    }

    /// <summary>
    /// Only the expected next post counts, so touching posts out of order does nothing. With four
    /// course points the ids are 1 to 3; after post 3, nextpostNo reaches 4, which equals postnum,
    /// and the run finishes without the checkpoint message.
    /// </summary>
    void GetCollision(int id,GameObject obj)
    {

        Debug.Log("collision:" + id);

        
        if (pl.nextpostNo == id) {
            pl.nextpostNo++;
            obj.GetComponent<ObjectInfo>().ThrowObj();
            
            if (pl.nextpostNo != sData.postnum) {
                DisplayMessage("チェックポイント" + id + "に\nとうたつ!");
            }

            // The slider shows the fraction of the total path length covered up to the post just
            // taken.
            distanceSlider.value = calcDistanceSlider(Master.ist.CourseData[pl.terrainid].CorsePostLis[pl.courceid].postPos,id);
        }


        if (pl.nextpostNo == sData.postnum)
        {

            FinishGame();
            
        }
    }

    // Update is called once per frame
    void Update() {
	    
        if (isStart)
        {

        // The timer update runs on every active frame, including during the countdown.
        pl.playtime.timeUpdate();

        if(isRaceStart)
        {
            unityPlayerMove.instance.GetPlayerPos();
        }

        if(pl.terrainid == 0 && !isfreerun && isRaceStart)
        {
            ChutrialOrder(pl.courceid);
        }

        // Player movement is bounded by the map size converted to world units.
        unityPlayerMove.instance.Move(mgr.data.sizex  * tzoom,mgr.data.sizey  * tzoom);

        // The player's current grid cell is found by flooring its world x/z divided by tzoom.
        pl.x = (int)Mathf.Floor(Player.transform.position.x / tzoom);

        pl.y = (int)Mathf.Floor(Player.transform.position.z / tzoom);

        Quaternion playerQ =unityPlayerMove.instance.GetPlayerQuaterion();
        
        // stoptime accumulates while the player stands still and resets to zero on any movement.
        if(unityPlayerMove.instance.isPlayerStop())
        {
            pl.stoptime += Time.deltaTime;

        　}

        else 
        {
            pl.stoptime = 0;
        }

        // After more than 7 seconds standing still the icon is revealed once, with a message if
        // the race has started.
        if(pl.stoptime > 7 && !isPlayerIcondisplay)
        {

            isPlayerIcondisplay = true;

            if(isRaceStart)
            {
            DisplayMessage("げんざいちを\nかくにんした!");
            }
        }

        // The minimap rotates with the player only while stopped, while the icon is shown, in free
        // run, or on courses below 3.
        if(unityPlayerMove.instance.isPlayerStop() ||isPlayerIcondisplay ||isfreerun || pl.courceid < 3)
        {
           Cmap.SetRotation(playerQ);
        }

        // Free run and courses 0 to 2 always show the icon; later courses show it only after
        // standing still.
        if(isfreerun || pl.courceid < 3)
        {
            isPlayerIcondisplay  = true;
        }

        playericon.anchoredPosition =  DefaultPlayerIconanchoredPosition;
          

        if (isPlayerIcondisplay) {
            Cmap.SetMapPos(pl.x, pl.y, mgr.data.sizex, mgr.data.sizey);
            playericon.anchoredPosition = new Vector3((pl.x) * 2, (pl.y) * 2, 0);
   
        　　playericon.rotation = new Quaternion(0, 0, 0, -playerQ.w);

            // A delayed check is started on every frame the icon shows: each hides the icon three
            // seconds later if stoptime is then at most 3, so the icon fades out about three
            // seconds after the player moves again.
            if (pl.stoptime <= 7) {
                StartCoroutine(DelayMethod(3, delegate () {
                    if (pl.stoptime <= 3) {
                        isPlayerIcondisplay = false;
                    }
                }));
            }
        }   
    
    CheckIsUnderCam();


    tx_timer.text = TimetoString(pl.playtime.time);

    }
}

    /// <summary>
    /// Samples the terrain 3 units behind the player along the camera's backward vector, at the
    /// rounded grid cell; when that height times 128 minus 0.7 is above the player's y, the camera
    /// is flagged as under the terrain.
    /// </summary>
    void CheckIsUnderCam()
    {

        Vector3 camerapos = PlayerBackCam.instance.Getcamerapos();
        Vector3 playerpos = unityPlayerMove.instance.GetPlayerPosVector();
        Vector3 playerup = playerpos + (PlayerBackCam.instance.GetCamBackwardVector() * 3f);
        isunderCam = (mgr.GetHeight((int)Mathf.Round(playerup.x/tzoom),(int)Mathf.Round(playerup.z /tzoom)) *128 - 0.7f) > playerpos.y;

        PlayerBackCam.instance.isUnderTerrain = isunderCam;

    }

    /// <summary>
    /// Sums segment lengths along the points and divides the length up to index nowpos by the
    /// total. Points (0,0),(3,4),(3,10) give a total of 11; nowpos 1 returns 5/11, about 0.45, and
    /// nowpos 2 returns 1. A nowpos outside 1..Count-1 returns 0.
    /// </summary>
    float calcDistanceSlider(List<Vector2> postPos , int nowpos)
    {
        float maxPos = 0;
        float nowPos = 0;
        for(int i = 1 ; i < postPos.Count ; i++)
        {
            Vector2 before = postPos[i-1];
            Vector2 now = postPos[i];

            maxPos += Vector2.Distance(before, now);

            if(nowpos == i)
            {
                nowPos = maxPos;
            }
        }

        return nowPos / maxPos;
        

    }

    

    /// <summary>
    /// Stops the timer and ends the run, then records statistics under a key of course + terrain ×
    /// 10, so terrain 1 course 2 uses 12. A stored best of 0 means no best yet. Save is called only
    /// when a new best time is set.
    /// </summary>
    public void FinishGame()
    {

        pl.playtime.countStop();

        isStart = false;

        isRaceStart = false;

        int id = pl.courceid + pl.terrainid * 10;

        UserData._PlayTimes++;
        
        UserData.PlayCourseLog[id] ++;

        UserData._RunDistance += UserData.calcDistance(Master.ist.CourseData[pl.terrainid].CorsePostLis[pl.courceid].postPos);

        if(UserData.StageBestTime[id] > pl.playtime.time || UserData.StageBestTime[id] == 0)
        {
            UserData.StageBestTime[id] = pl.playtime.time;

            UserData.Save();
        }

        Resulttext[0] = TimetoString(UserData.StageBestTime[id]);
        Resulttext[1] = TimetoString(pl.playtime.time);

        

        ResultWindow.CreateWindow(Resulttext);

        // Closing the result window returns to the menu.
        ResultWindow.instance.CallbackOnDestroy = returnMenu;
        
        tx_timer.text = string.Empty;

        unityPlayerMove.instance.FinishGame();

        Debug.Log("Goal");

    }


    /// <summary>
    /// Ignored before "Go!". Pausing clears isStart, which freezes Update including the timer,
    /// stops the player's animation and input, and leaves the choice to StoptoreturnGame.
    /// </summary>
    public void StopGame()
    {
        if(!isRaceStart)
        {
            return;
        }

        string[] selectButtons = new string[2] { "つづける", "やめる" };
        SelectWindow.CreateWindow(selectButtons, "つづけますか？", new SelectWindow.Callback(StoptoreturnGame));
        
        isStart = false;

        unityPlayerMove.instance.StopRunningAnim();

        unityPlayerMove.instance.stopInput();

    }

    /// <summary>
    /// True resumes by setting isStart again; false ends the run without recording results.
    /// </summary>
    public void StoptoreturnGame(bool retvalue)
    {
        if(retvalue)
        {
            isStart = true;
        }

        else{
          StopEndGame();
        }

    }

    /// <summary>
    /// Quits without recording results: stops the timer, clears both flags and the timer text,
    /// restores the full camera viewport, then tears down through returnMenu.
    /// </summary>
    public void StopEndGame()
    {
        pl.playtime.countStop();

        isStart = false;

        isRaceStart = false;

        tx_timer.text = string.Empty;

        PlayerBackCam.instance.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);

        returnMenu();

    }

    /// <summary>
    /// Tears the run down: removes any chutrial message, fades out, returns the player, destroys
    /// every spawned object and the generator, restores the camera, hides the map and shows Tab. It
    /// iterates the lists, so StartGame or startFreeRun must have run first.
    /// </summary>
    public void returnMenu(){
                
        if(chutrial != null && chutrial.messagewin != null)
        {
            Destroy(chutrial.messagewin);
        }
     
         Fade.FadeOut(2.0f);

         unityPlayerMove.instance.returnMenue();

         unityPlayerMove.instance.stopInput();
        
         foreach(var obj in postObj)
         {
            Destroy(obj);
         }

         foreach(var obj in circleObj)
         {
            Destroy(obj);
         }

         foreach(var obj in lineObj)
         {
            Destroy(obj);
         }

         mgr.DestroyObj();

         Destroy(mgr);

         PlayerBackCam.instance.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);

         MapWindow.SetActive(false);

         Tab.SetActive(true);

        return;
    }

    /// <summary>
    /// Divides every component of the position by tzoom to get grid units. The test is inclusive,
    /// with x and y as upper bounds and x2 and y2 as lower bounds; the world z is compared against
    /// y.
    /// </summary>
    bool PlayerInArea(GameObject pl ,int x, int y , int x2 , int y2){
			Vector3 playerPos = pl.transform.position;

			for(int i=0 ; i<3 ; i++){
				playerPos[i] /= tzoom;
			}

			if(playerPos.x <= x && playerPos.x >=  x2 && playerPos.z <= y && playerPos.z >=  y2){
				return true;
			}

			return false;
		}

    /// <summary>
    /// Formats time as mm:ss:cc. The minute and second strings are cached in TimeToStringData and
    /// rebuilt only when they change. 75.456 gives minute 1, second 15 and (int)7545.6 % 100 = 45,
    /// so "01:15:45".
    /// </summary>
    private string TimetoString(float time)
    {
        if (TimeToStringData.minute != (int)time / 60)
        {
            TimeToStringData.minute = (int)time / 60;
                
            TimeToStringData.mstring = ((int)time / 60).ToString("00");
        }


        if (TimeToStringData.second != (int)time % 60)
        {
            TimeToStringData.second = (int)time % 60;
                
            TimeToStringData.sstring = ((int)time % 60).ToString("00");
        }

        return TimeToStringData.mstring + ":" + TimeToStringData.sstring + ":" + ((int)(time * 100) % 100).ToString("00");
        
    }




    /// <summary>
    /// Shows a short text under BaseCanvas and destroys it after one second.
    /// </summary>
    private void DisplayMessage(string messagetext)
    {


    GameObject messageObj = (GameObject)Instantiate(Resources.Load ("Prefabs/messageText") ,BaseCanvas.GetComponent<RectTransform>());

    messageObj.GetComponent<TMPro.TextMeshProUGUI>().text = messagetext;

    StartCoroutine(DelayMethod(1, delegate () {
        Destroy(messageObj);
        }));
    }

    /// <summary>
    /// Applies speed modifiers in order: halved when the ground at the next position is more than
    /// 0.9 above the current y, times 1.5 when the text map value of the player's cell is 3,
    /// divided by 1.5 on terrain textures 1 or 2. Speed 6 with all three applied gives 3, 4.5, then
    /// 3. The current cell comes from the player transform, not from nowpos.
    /// </summary>
    public float calcMoveSpeed(float speed,Vector3 nextPos,Vector3 nowpos){

        float moveSpeed = speed;
        
        int x = (int)Mathf.Round(Player.transform.position.x / tzoom);

        int y = (int)Mathf.Round(Player.transform.position.z / tzoom);

        int nx = (int)Mathf.Round(nextPos.x / tzoom);

        int ny = (int)Mathf.Round(nextPos.z / tzoom);

        if(mgr.GetHeight(nx,ny) * 128 - 0.9f > nowpos.y ){
            moveSpeed /= 2.0f;
        }

        if(mgr.GettextMapInfo(x,y) == 3){
            moveSpeed *= 1.5f; 
        }

        if(mgr.GetTerrainTextureInfo(x,y) == 1 || mgr.GetTerrainTextureInfo(x,y) == 2){
           moveSpeed /= 1.5f;
        }

        return moveSpeed;

    }
}
