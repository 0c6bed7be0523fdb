/*
 * Holds the typing game's global state. Tab starts play and moves the player to the first respawn
 * point; after that, released letter and Space keys spawn prefabs at createPos, as long as
 * frontCheck allows it. SwitchLevels teleports the player for each level and starts or stops the
 * snake's repeating movement. Player calls it on reaching an exit, and number keys 0 to 4 call it
 * once key 9 has turned on SkipMode. Letter keys stay inactive until LevelIndex first rises above
 * 0.
 */
using UnityEngine;

public class gameManager : MonoBehaviour
{
    /// <summary>
    /// Spawn point for typed prefabs. Each new object is instantiated under it and then detached,
    /// so later moves of this Transform do not drag placed letters along.
    /// </summary>
    public Transform createPos;
    /// <summary>
    /// Indexed by level number: SwitchLevels reads entries 0 to 5 and the Tab start reads entry 0.
    /// </summary>
    public Transform[] respawnPos;
    /// <summary>
    /// Entries 0 to 25 are spawned for keys A to Z in order, and entry 26 for Space, so 27 entries
    /// are read.
    /// </summary>
    public GameObject[] alphaObjs;
    /// <summary>
    /// Written by SwitchLevels for levels 0 to 5 only; Update reads it to latch level1.
    /// </summary>
    public int LevelIndex;
    public bool gameStart;  //문장 시작 체크
    public bool level1;     //스테이지 1
    /// <summary>
    /// Player's InputCheck writes this: it is true when its 1.1-unit leftward ray, cast from 0.3
    /// above the player, hits nothing on the platform layer, and that allows spawning.
    /// </summary>
    public bool frontCheck; //캐릭터 여유공간 체크
    /// <summary>
    /// Turned on by key 9, and nothing here turns it off. While it is on, keys 0 to 4 jump straight
    /// to those levels.
    /// </summary>
    public bool SkipMode;   //key9 활성화 체크


    /// <summary>
    /// Spawns nothing unless play has started and frontCheck is true, and keys act on release
    /// (GetKeyUp). Space is checked on its own, so Space and a letter released on the same frame
    /// both spawn. Letters sit in one else-if chain, so only the earliest letter in the alphabet
    /// spawns: releasing C and F together spawns only C.
    /// </summary>
    void CreateObjs()
    {
        if (gameStart && frontCheck)
        {    //게임이 시작되었고 플레이어의 셋백 여유가 있을 때에만 활성화
            if (Input.GetKeyUp(KeyCode.Space))
            {
                // Instantiating under createPos places the object at its position. SetParent(null)
                // then detaches it while keeping its world position, so it stays put when
                // createPos moves.
                GameObject spaceIns = Instantiate(alphaObjs[26], createPos);
                FindObjectOfType<audioManager>().Play("typingSound");
                spaceIns.transform.SetParent(null);
            }

            // Letters need level1, which Update sets once LevelIndex exceeds 0; at level 0 only
            // Space spawns.
            if (level1)     //level1이 true일때
            {
                if (Input.GetKeyUp(KeyCode.A))
                {
                    GameObject aIns = Instantiate(alphaObjs[0], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");

                    aIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.B))
                {
                    GameObject bIns = Instantiate(alphaObjs[1], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    bIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.C))
                {
                    GameObject cIns = Instantiate(alphaObjs[2], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    cIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.D))
                {
                    GameObject dIns = Instantiate(alphaObjs[3], createPos);     //createPos는 알파벳 뿌릴 곳에 위치한 빈 오브젝트, 생성하는 게임오브젝트는 알파벳 D
                    FindObjectOfType<audioManager>().Play("typingSound");
                    dIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.E))
                {
                    GameObject eIns = Instantiate(alphaObjs[4], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    eIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.F))
                {
                    GameObject fIns = Instantiate(alphaObjs[5], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    fIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.G))
                {
                    GameObject gIns = Instantiate(alphaObjs[6], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    gIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.H))
                {
                    GameObject hIns = Instantiate(alphaObjs[7], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    hIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.I))
                {
                    GameObject iIns = Instantiate(alphaObjs[8], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    iIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.J))
                {
                    GameObject jIns = Instantiate(alphaObjs[9], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    jIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.K))
                {
                    GameObject kIns = Instantiate(alphaObjs[10], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    kIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.L))
                {
                    GameObject lIns = Instantiate(alphaObjs[11], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    lIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.M))
                {
                    GameObject mIns = Instantiate(alphaObjs[12], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    mIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.N))
                {
                    GameObject nIns = Instantiate(alphaObjs[13], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    nIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.O))
                {
                    GameObject oIns = Instantiate(alphaObjs[14], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    oIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.P))
                {
                    GameObject pIns = Instantiate(alphaObjs[15], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    pIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.Q))
                {
                    GameObject qIns = Instantiate(alphaObjs[16], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    qIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.R))
                {
                    GameObject rIns = Instantiate(alphaObjs[17], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    rIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.S))
                {
                    GameObject sIns = Instantiate(alphaObjs[18], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    sIns.transform.SetParent(null);
                }

                else if (Input.GetKeyUp(KeyCode.T))
                {
                    GameObject tIns = Instantiate(alphaObjs[19], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    tIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.U))
                {
                    GameObject uIns = Instantiate(alphaObjs[20], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    uIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.V))
                {
                    GameObject vIns = Instantiate(alphaObjs[21], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    vIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.W))
                {
                    GameObject wIns = Instantiate(alphaObjs[22], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    wIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.X))
                {
                    GameObject xIns = Instantiate(alphaObjs[23], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    xIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.Y))
                {
                    GameObject yIns = Instantiate(alphaObjs[24], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    yIns.transform.SetParent(null);
                }
                else if (Input.GetKeyUp(KeyCode.Z))
                {
                    GameObject zIns = Instantiate(alphaObjs[25], createPos);
                    FindObjectOfType<audioManager>().Play("typingSound");
                    zIns.transform.SetParent(null);
                }
            }
        }
    }
    /// <summary>
    /// Accepts levels 0 to 5; any other value changes nothing, not even LevelIndex, so Player's
    /// exit at level 5 (which asks for 6) leaves the game where it is. Each case sets LevelIndex,
    /// moves the player to the matching respawnPos entry and updates the snake found in the scene.
    /// Both objects are looked up on every call, so both must exist in the scene.
    /// </summary>
    public void SwitchLevels(int Level)
    {   //게임매니저의 스크립트안에(public 함수), 스위치레벨 이라는 함수를 만들어둠, 다른 스크립트에서 가져올 수 있음
        Player player = FindObjectOfType<Player>();
        npcSnake DontEatMeplz = FindObjectOfType<npcSnake>();
        switch (Level)
        {
            case 0:
                LevelIndex = 0;
                player.transform.position = respawnPos[0].position;
                // CancelInvoke stops the snake's repeating Movement that level 4 starts; every
                // level except 4 does this.
                DontEatMeplz.CancelInvoke();
                break;
            case 1:
                LevelIndex = 1;
                player.transform.position = respawnPos[1].position;

                DontEatMeplz.CancelInvoke();
                break;
            case 2:
                LevelIndex = 2;
                player.transform.position = respawnPos[2].position;
                DontEatMeplz.CancelInvoke();
                break;
            case 3:
                LevelIndex = 3;
                player.transform.position = respawnPos[3].position;

                // Level 3 shows the player's first child and level 4 hides it. Other levels leave
                // it as it was, so skipping from 3 straight to 1 keeps it shown.
                player.transform.GetChild(0).gameObject.SetActive(true);
                DontEatMeplz.CancelInvoke();

                break;
            case 4:
                LevelIndex = 4;
                player.transform.position = respawnPos[4].position;
                player.transform.GetChild(0).gameObject.SetActive(false);
                // The IsInvoking guard keeps a repeat visit to level 4 from stacking a second
                // schedule. Movement then runs 1 second after entry and every second after that.
                if (!DontEatMeplz.IsInvoking())                               //만약 이 스크립트가 붙은 물체가 다른 함수에 의해 호출되지 않은 경우(Invoke()가 걸리지 않은 경우), 예) 물체의 제거 등
                    DontEatMeplz.InvokeRepeating("Movement", 1.0f, 1.0f);
                //InvokeRepeating(함수명, 처음시작지연시간, 간격시간)
                break;
            case 5:
                LevelIndex = 5;
                FindObjectOfType<Player>().transform.position = respawnPos[5].position;
                DontEatMeplz.CancelInvoke();
                break;
        }
    }
    /// <summary>
    /// Play waits for Tab, and letters wait for LevelIndex &gt; 0. frontCheck starts true so
    /// spawning is allowed before Player's first raycast.
    /// </summary>
    void Start()
    {
        gameStart = false;
        level1 = false;
        frontCheck = true;  //엔터 입력이 이루어졌어도, 플레이어의 바로 뒷쪽이 비어있다면 입력받도록
    }


    void Update()
    {
        // CreateObjs runs before the Tab check, so on the frame Tab is released gameStart is still
        // false and typing begins on the next frame.
        CreateObjs();
        if (Input.GetKeyUp(KeyCode.Tab) && !gameStart)     //게임 시작단계라면
        {
            gameStart = true;   //시작 상태값이 저장됨
            // Starting play places the player at respawn point 0 but leaves LevelIndex as it is.
            FindObjectOfType<Player>().transform.position = respawnPos[0].position;    //실행시 문장입력 위치에 플레이어 자리찾기
        }


        // A one-way latch: going back to level 0 through skip key 0 leaves letters enabled.
        if (LevelIndex > 0 && !level1)
        {
            level1 = true;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();//게임을 나간다
        }
        // Uses GetKeyDown while the level keys use GetKeyUp, so key 9 turns on skipping as soon as
        // it is pressed. Level 5 has no skip key here.
        if (Input.GetKeyDown(KeyCode.Alpha9))
            SkipMode = true;

        if (SkipMode)
        {
            if (Input.GetKeyUp(KeyCode.Alpha0))
                SwitchLevels(0);
            if (Input.GetKeyUp(KeyCode.Alpha1))
                SwitchLevels(1);
            if (Input.GetKeyUp(KeyCode.Alpha2))
                SwitchLevels(2);
            if (Input.GetKeyUp(KeyCode.Alpha3))
                SwitchLevels(3);
            if (Input.GetKeyUp(KeyCode.Alpha4))
                SwitchLevels(4);
        }
    }
}
