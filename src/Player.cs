using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

public class Player : MonoBehaviour
{
    [SerializeField] private LayerMask platformLayerMask;   //Player는 platformLayerMask 라는 레이어마스크가 된다 - 조작방식이 이상하면 이쪽도 보자
    private Rigidbody2D rb;                                 //벽에 부딪힐 일이 없으니 현재의 x 축이동불가
    bool stage3 = true;
    private BoxCollider2D boxCollider2d;
    public ProCamera2DRooms procamRooms;
    public AIDestinationSetter destinationSetter;
    public gameManager gameManager;
    public Transform createPos;                             //알파벳 출력 위치값
    public float moveSpd;                                   //플레이어 이동 속도 - 0.3으로 줄 것
    public float jumpVelocity;                              //플레이어 점프관련 - 5로 줄 것
    public Text pointsText;                                 //포인트 텍스트
    public int currentPoints;                               //현재 포인트  
    bool transition;

    void transitionToBirdRoom()
    {
        if(procamRooms.CurrentRoomIndex == 13 && !transition)
        {
            GameObject.Find("specialCollider").GetComponent<BoxCollider2D>().enabled = true;
            destinationSetter.enabled = true;
            transition = true;
        }

    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == "Exit") {
            int LevelIndex = FindObjectOfType<gameManager>().LevelIndex;    //현재 단계를 가져옴
            LevelIndex++;                                                   //현재 단계를 가져오고 1을 더해서 
            FindObjectOfType<gameManager>().SwitchLevels(LevelIndex);       //다음 단계로 넘어가게함
            Debug.Log(LevelIndex);
        }
    }
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();                   //현재 이 스크립트가 붙은 물체의 리지드바디 2D 컴포넌트를 가져옴
        boxCollider2d = GetComponent<BoxCollider2D>();      //현재 이 스크립트가 붙은 물체의 박스 컬라이더 2D 컴포넌트를 가져옴
    }
 
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.UpArrow) && isGrounded()) {           //위쪽 방향키가 눌렸고, 지금 이 스크립트가 적용된 물체가 땅에 닿아있는 상태(주인공이 바닥에 닿음) 라면
            rb.velocity = Vector2.up * jumpVelocity;        //플레이어 물체에 적용되어있는 리지드바디 2D컴포넌트에 "속도 = 2d 벡터" 방향 * 점프를 위한 속도를 대입
        }
        createPos.position = new Vector2(Mathf.Floor(transform.position.x) - 0.05f, transform.position.y + 0.2f); //회전이나, 스케일 값은 신경 안쓰고 transform.position 을 다루게됨
        Movement02();    //이동관련 추가
        BackspaceCheck();  //백스페이스 체크
        InputCheck();     //입력 체크
        DeleteCheck();     //딜리트 체크
        transitionToBirdRoom();
        if (stage3)
            pointsText.text = currentPoints + " / 100";
    }
    
    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(new Vector2(transform.position.x -0.4f, transform.position.y), transform.localScale*0.8f);
    }


    void InputCheck() 
    {
        //현재 범위안에 플랫폼 레이어인 물체(콜라이더)가 있는가?
        RaycastHit2D raycastHit2d = Physics2D.Raycast(new Vector2(transform.position.x , transform.position.y + 0.3f), new Vector2(-1f, 0f), 1.1f, platformLayerMask);


        Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.3f), new Vector3(-1.1f, 0f, 0f), Color.red);

        if (raycastHit2d.collider == null)
        {
            gameManager.frontCheck = true;
            Debug.Log("Nothing");
            return;     //이 함수의 실행을 멈춤
        }
        gameManager.frontCheck = false;
        Debug.Log(raycastHit2d.collider.tag);
    }

    void DeleteCheck()
    {
        RaycastHit2D raycastHit2d = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.4f), new Vector2(1f, 0f), 1.1f, platformLayerMask);


        Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.4f), new Vector3(1.1f, 0f, 0f), Color.green);     //1.1f 는 transform.localScale.x*1.2f  = 0.9f*1.2f = 1.08 인데 비슷하게 만드는 것

        if (raycastHit2d.collider != null && (raycastHit2d.collider.tag == "Red" || raycastHit2d.collider.tag == "Stage"))
        {
            
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                FindObjectOfType<audioManager>().Play("typingSound");
                Destroy(raycastHit2d.collider.gameObject);
            }
            Debug.Log("it can be deleted");
        }
    }

    
    void BackspaceCheck()
    {
        RaycastHit2D raycastHit2d = Physics2D.BoxCast(boxCollider2d.bounds.center, boxCollider2d.bounds.size, 0f, new Vector2(-2f, -1f), 1f, platformLayerMask);
        if (raycastHit2d.collider != null && (raycastHit2d.collider.tag == "Red" || raycastHit2d.collider.tag == "Stage"))
        {
            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                FindObjectOfType<audioManager>().Play("typingSound");
                Destroy(raycastHit2d.collider.gameObject);
            }
        }
    }
    bool isGrounded()
    {
        RaycastHit2D raycastHit2d = Physics2D.BoxCast(boxCollider2d.bounds.center, boxCollider2d.bounds.size, 0f, Vector2.down, 0.2f, platformLayerMask);
        //일정 크기의 박스 형태를 쏴서 충돌체 검출 -> 플레이어, 레이어마스크, 방향, 길이


        return raycastHit2d.collider != null; //충돌되면 참이 반환되면서 return 마지막에 도달함
    }

    void Movement02() {
        //Input.GetButton : 눌려있는 상태를 체크
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            rb.velocity = new Vector2(-moveSpd * Time.fixedDeltaTime, rb.velocity.y);
        }
        else {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                rb.velocity = new Vector2(moveSpd * Time.fixedDeltaTime, rb.velocity.y);
            }
            else { rb.velocity = new Vector2(0,rb.velocity.y); }
        }
    }
}
