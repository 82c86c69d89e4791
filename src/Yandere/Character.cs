/*
 * Holds the per-character state of the Yandere Character component and fills in the cached scene
 * references of any character. The fields keep status numbers, timers, bone and renderer
 * references, balloon and text UI parts, held items, and fixed word tables for foods, relationship
 * ranks, speech lines, teaching text and club names. setupNPC2 works on the entry Main.chcc[no2]
 * and its scene object Main.ch[no2]. It re-enables existing hair, glasses, balloon and armband
 * parts, then looks up the animator root, bones and skin renderer by child name, chosen by type,
 * sex and model. It then finds the balloon sprites, text meshes and heart particle, and last
 * builds an armband from a Resources prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;
using iRobi;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
    #region FIELDS
    #region PUBLIC FIELDS
        public Transform gunTarget;
        private float ReputationTransRate = 0.2F;
        #region UNITY BASICS
        #endregion
        #region BASE STATUS
        #region NONE-CHANGING BASE STATUS
        private float cameraRotateSpeed = 90F;
        /// <summary>
        /// mecanim is the child whose Animator setupNPC2 copies into anim; setupNPC2 searches for
        /// it through a fixed list of child names and keeps the first one found.
        /// </summary>
        public GameObject mecanim;
        public GameObject ob1;
        public GameObject ob2;
        /// <summary>
        /// type picks the branch in setupNPC2: 49, 50 and 56 use the joint_ bone names, 45, 47, 52,
        /// 53 and 54 skip bone lookup, and every other value uses the Hips and Spine names; 50 and
        /// 54 also skip the balloon lookups.
        /// </summary>
        public int type;
        public int no;
        /// <summary>
        /// sex and model choose which child names setupNPC2 searches in the Hips branch: sex 0 with
        /// model 0 or 1 picks the f02 or f05 names, and sex 1 picks the m01 names; any other
        /// combination finds no animator root there unless type is 48.
        /// </summary>
        public int sex;
        public int model;
        public int fname;
        public int lname;
        public int character;
        /// <summary>
        /// clubNo picks the armband material in setupNPC2: 100, 101, 102 and 110 get their own
        /// entries of main.armBands, and any other value gets entry 0.
        /// </summary>
        public int clubNo;
        public int taikuNo;
        public GameObject kasa;
        public float [] reputation;
        public float emotion;
        public GameObject goal;
        public Vector3 goalPos;
        public int goalNo;
        public int zomMaster;
        public bool isGoal;
        public bool isGoal2;
        public Vector3 NextPos;
        public int state = -1;
        public bool isRendere;
        public bool isDead;
        public bool isExit;
        public bool isSurprise;
        public int isBarabara;
        public int captureReason;
        public int bloody;
        public int money;
        public float power;
        public float hungry;
        public float hp;
        public float hpMax;
        public float urine;
        public float inteli;
        public float mp;
        public float magicLevel;
        public int shoes;
        public float o2;
        public int nekoMimi;
        public GameObject ribbonObj;
        public bool isLongSkirt;
        public int headphone;
        public int kickCombo;
        public bool isKuji;
        public int kujiNo;
        public bool isCommunicate;
        public bool isConfess;
        public bool isWantAny;
        public int wantAny;
        public int talkingNo;
        public int informationNo;
        public int lastCommunicateNo;
        public bool nowMurder;
        public bool nowSwing;
        public int deadNo;
        public int murderNo;
        public int reportNo;
        public int targetNo;
        public int goodRumorNo;
        public int goodRumorPower;
        public int badRumorNo;
        public int badRumorPower;
        private GameObject[] mobiles;
        /// <summary>
        /// Starts at -1, like isItemHave2, isStraddle, pickupItem and the lover and *MaxNo fields
        /// below; -1 can never be a valid C# array index, unlike the default 0 that the other int
        /// fields start at.
        /// </summary>
        public int isItemHave = -1;
        public int isItemHave2 = -1;
        public int preNo;
        public bool isMobile;
        public int isStraddle = -1;
        public bool isSki;
        public int mobileNo;
        public int weaponNo;
        public float timer;
        public float timer2;
        public float timer3;
        public float timer4;
        public float ztimer;
        public float timer5;
        public float timer6;
        public float kissTimer;
        public float mesTimer;
        public float ballonTalkTimer;
        public float talkTimer;
        public float sleepTimer;
        public float pointTimer;
        /// <summary>
        /// The four *MaxNo fields start at -1, while their float partners LoveMax to HatedMax start
        /// at 0.
        /// </summary>
        public int lover = -1;
        public int ridingLover = -1;
        public int LoveMaxNo = -1;
        public int HateMaxNo = -1;
        public int LovedMaxNo = -1;
        public int HatedMaxNo = -1;
        public float LoveMax;
        public float HateMax;
        public float LovedMax;
        public float HatedMax;
        public float TotalEval;
        public float AVGEval;
        #endregion
        #region CHANGING BASE STATUS
        public NavMeshAgent agent;
        public int index;
        public int length;
        public bool sleep;
        public bool freeze;
        public bool wait;
        public Animator anim;
        public Rigidbody rb;
        public Rigidbody skiRb;
        public int hairNo;
        public int hairUndoNo;
        public bool rev;
        public int hairColor;
        public int eyeColor;
        public int megane;
        public float height;
        public int cosNo;
        public int hatNo;
        public bool isIced;
        public bool isRocked;
        public bool isNoRagDoll;
        public bool isRagDoll;
        #endregion
        #region POSTURE BASE STATE
        /// <summary>
        /// In the Hips branch setupNPC2 sets this only while it is null, from f02_h_Merged for sex
        /// 0 or m01_schoolwear_000_h for sex 1; in the joint_ branch it takes U_Char whenever that
        /// bone block runs.
        /// </summary>
        public SkinnedMeshRenderer skinRender;
        public SkinnedMeshRenderer NaokoSkin;
        public bool inWater;
        public bool isSwim;
        public bool inPool;
        public bool inMensToilet;
        public bool inWomensToilet;
        public bool inDressingArea;
        public bool inBasement;
        public bool isCrouch;
        public bool isSitdown;
        public bool isSleep;
        public bool isBath;
        public float speed;
        public float upspeed;
        /// <summary>
        /// setupNPC2 finds playerHead to playerNeck as joint_Head, joint_Torso, joint_HipMaster and
        /// joint_Neck on the joint_ skeleton, and as Head, Spine, Hips and Neck on the other;
        /// RightHand and LeftHand are the same names in both.
        /// </summary>
        public GameObject playerHead;
        public GameObject playerTorso;
        public GameObject playerHipmaster;
        public GameObject playerRightHand;
        public GameObject playerLeftHand;
        public GameObject playerNeck;
        public GameObject eyebrow_right;
        public GameObject eyebrow_left;
        public Transform RIK;
        public Transform LIK;
        public bool isJump;
        public bool isJump2;
        public bool isGround;
        public AudioSource audioSource;
        /// <summary>
        /// setupNPC2 builds this from the Yandere/ArmBand prefab when isArmBand is set and no
        /// armband exists yet; later calls only re-enable it.
        /// </summary>
        public MeshRenderer armBand;
        public string cafeOrder;
        public int cafeState;
        public int cafeTargeted;
        public int cafeType;
        private int sitType;
        public TrailRenderer skiTrail;
        public int isDrag;
        public int isDrag2;
        public string dragPart;
        public int isDakko;
        public NavMeshPath path;
        #endregion
        #region EMOTION STATUS
        public GameObject Baloon;
        /// <summary>
        /// setupNPC2 writes these private balloon parts, and SmileImage to WarnImage below, into
        /// another Character instance; C# allows that because the access stays inside the same
        /// class.
        /// </summary>
        private TextMesh fukidasi;
        private bool isEmotioneMarkMoving;
        public bool isHeartMoving;
        public GameObject Fukidasi;
        public SpriteRenderer FukidasiImage;
        private Transform SmileTransform;
        private SpriteRenderer SmileImage;
        private Transform NamidaTransform;
        private SpriteRenderer NamidaImage;
        private Transform WarnTransform;
        private SpriteRenderer WarnImage;
        public TextMesh StatusText;
        public TextMesh StatusTextOutline;
        // IMAGE
        private Image crosshair;
        private Image crosshair2;
        #endregion
        #endregion
        #region ORIGINAL STATUS
        // コントローラー
        private float ax, ay, ax2, ay2;
        private Vector3 input = Vector3.zero;
        // メインスクリプト
        private Main main;
        private Main2 main2;
        // エフェクト
        private GameObject ps;
        private GameObject ps2;
        private GameObject ps3;
        // 見回し
        public int lookTarget;
        public float lookWeight;
        public int lookCount;
        public int lookTarget2;
        // TEXT
        private Text ActionText;
        private Text ActionText1;
        private Text ActionText2;
        private Text ActionStatic;
        private Text Text;
        private Text StatusText2;
        private bool speechFlag;
        private Text gameMessage;
        public bool messageWindow;
        private bool informationWindow;
        private bool setupWindow;
        private bool lockerWindow;
        private bool itemWindow;
        private bool LookTargetBackFlag;
        private Vector3 bias = Vector3.zero;
        private Vector3 goalBias = Vector3.zero;
        private RaycastHit hit;
        private int playerNo = 2;
        public GameObject Mobile;
        public CharacterController MobileCC;
        private Rigidbody MobileRb;
        private int emotionFace;
        private float bikeAngle;
        private GameObject BikePedal;
        private GameObject BikeHandle;
        private GameObject BikeZenrin;
        private GameObject BikeKourin;
        public GameObject BikeRightGrip;
        public GameObject BikeLeftGrip;
        private GameObject BikeRightFoot;
        private GameObject BikeLeftFoot;
        private GameObject gravity;
        private GameObject BikeLookAt;
        private GameObject CarZenrinL;
        private GameObject CarZenrinR;
        private GameObject CarKourinL;
        private GameObject CarKourinR;
        /// <summary>
        /// Keeping the IEnumerator lets Unity's StopCoroutine stop that same running instance
        /// later; a newly created enumerator would be a different object.
        /// </summary>
        private IEnumerator mabatakiRoutine;
        private IEnumerator routine;
        private Image PanelImage;
        private bool newGoalTanomu;
        /// <summary>
        /// All five body-part flags start true.
        /// </summary>
        private bool existHead = true;
        private bool existRightArm = true;
        private bool existLeftArm = true;
        private bool existRightLeg = true;
        private bool existLeftLeg = true;
        private int RagDollIndex;
        public MeshRenderer myHair;
        public SkinnedMeshRenderer myHair2;
        public SkinnedMeshRenderer myHair3;
        public GameObject myHairObj;
        public MeshRenderer myMegane;
        private GameObject toilet03;
        private GameObject mirrorCamera;
        /// <summary>
        /// setupNPC2 returns at once when this is 3 or higher, so such characters get neither
        /// re-enabled renderers nor any lookups.
        /// </summary>
        public int useLOD;
        public float timerFast;
        private float timerFast2;
        private Camera mainCamera;
        private Transform cameraTransform;
        private RectTransform BaloonRectTransform;
        private int lookableNearestNo;
        private Vector3 transformForward;
        private AnimatorStateInfo _stateInfo;
        private AnimatorTransitionInfo _transitionInfo;
        public float distCamera;
        private bool skipFlag = true;
        private string preStatus;
        private string preAction;
        private string preAction1;
        private string preAction2;
        private string preActionStatic;
        public int shakeCount;
        private Vector3 prePos;
        private bool isCollide;
        private Vector3 prePosition;
        public bool isNoNavMesh;
        // OBJ
        private GameObject drink;
        private GameObject drink2;
        private GameObject drink3;
        private GameObject drink4;
        private GameObject shop;
        private GameObject myLocker;
        private GameObject nurse;
        private GameObject nurse2;
        private GameObject nurse3;
        private GameObject nurse4;
        private GameObject fastFoodTray;
        private tray myTray;
        public int mySadohNo;
        public CharacterController cc;
        private LineRenderer LR;
        public int stackPoint;
        private stateInfo[] stateStack;
        private ParticleSystem heart;
        public Transform gunfire;
        public int reload;
        public int magazine;
        public int reload2;
        public int magazine2;
        public bool magicFlag;
        public float dropPositionY;
        #region ITEMS
        public int pickupItem = -1;
        public GameObject pickupItemObj;
        public Medicine pickupMed;
        public chair pickupChair;
        public buy pickupBuy;
        public chair lastSittingChair;
        public GameObject myDesk;
        public GameObject myChair;
        public GameObject triggerItemObj;
        public suna sunaObj;
        public bool isBus;
        public string busName;
        public GameObject holdItem;
        public GameObject holdItem2;
        public Syringe syr;
        public GameObject tempItem;
        private GameObject ball;
        private GameObject ball2;
        private GameObject ball3;
        private GameObject home;
        private GameObject spawnp;
        private GameObject dress;
        private GameObject way3;
        private GameObject principalDesk;
        #endregion
        public int HandShakeNo;
        public Vector3 RightHandPos;
        public Vector3 LeftHandPos;
        public bool isArmBand;
        public int zombieKillCount;
        private bool isSakamichi;
        private bool isHandShake;
        public int targetedTeacher;
        public GameObject myBag;
        private bool isStateEat;
        public bool firstAttack;
        public int jankenCombo;
        private int NPCfireTarget;
        private string preTalkText;
        private float ragDrag = 1F;
        #endregion
        #region DATA BASE
        /// <summary>
        /// Holds 58 names. Some items appear twice in different letter case, such as Cake and cake
        /// or Pumpkin and pumpkin, so a case-sensitive match treats them as separate entries.
        /// </summary>
        private string[] foods = new string[] {"Cola","water_bottle","Cake","Donuts","Hambuger"
        ,"HamEgg","IceCream","Milk","Waffle","conserv","fish","Cauldron","Pumpkin","medicine"
        ,"Tuna","Shark","Onigiri","Cheese","Fries","Tempura","Watermelon","Orca","Dolphin"
        ,"Turtle","ZomOyaji_head","choco","acorn","apple","banana","cake","candy","carrot"
        ,"cherry","egg","galic","grape","ham","hambuger","icecream","kiwi","lemon"
        ,"mushroom","onion","orange","pea","pizza","pumpkin","tomato","waffle"
        ,"watermelon","yam","yogult","burger","cheese_burger","double_burger"
        ,"double_cheese_burger","fish_burger","Beer"};
        /// <summary>
        /// rank has four entries and rank2 has eight.
        /// </summary>
        private string[] rank = new string[] {"究極の恋人","最愛の恋人","恋人","気になる相手"};
        private string[] rank2 = new string[] {"大親友","親友","友だち","知り合い","苦手","嫌い","かなり嫌い","天敵"};
        // セリフ
        #region SPEECH
        public string[] good = new string[] {"またまたあ","ほんとにい？","うれしい","もっと言って","ありがとう"};
        /// <summary>
        /// There are four speech groups: the plain one, kan_, E and b_. Each holds four arrays of
        /// 5, 6, 10 and 12 lines, in the order good, bad, good2, bad2. An index in range for one
        /// group's array is therefore in range for the matching array of every other group, and
        /// that holds only while the lengths stay equal.
        /// </summary>
        public string[] bad = new string[] {"ひどい","まじで言ってる？","なにそれ？","うざ","きも","いいかげんにして"};
        public string[] good2 = new string[] {"かわいいね","かわいい髪型ね","やせた？","君かわいいね","美人"
        ,"素敵ね","きれい","好き","・・・好き","頭良いね"};
        public string[] bad2 = new string[] {"ブス","きもい","ださ","大飯ぐらい","あっち行ってよ"
        ,"うざ","寝ぐせついてるよ","きらい","バカ","あほ","ばーか","ださださじゃん"};
        public string[] kan_good = new string[] {"またまたあ","ほんとにい？","うれしい",
        "もっと言って","ありがとう"};
        private string[] kan_bad = new string[] {"ひど","うそやん？","なんなんそれ？","うざ",
        "きも","ええかげんにしぃ"};
        public string[] kan_good2 = new string[] {"かわいいやん","かわいい髪型やん","やせたんちゃう？",
        "あんたかわいいやん","美人やん","素敵やん","きれいやん","好きやわ","・・・好きやわ","頭良いやん"};
        public string[] kan_bad2 = new string[] {"ぶさいく","きもい","ださ","食いすぎやで","あっち行ってーや",
        "うざ","寝ぐせついとんちゃう？","きらいやわ","あほや","あほ","あーほ","ださださじゃん"};
        /// <summary>
        /// The E arrays hold Chinese text, while the plain, kan_ and b_ arrays hold Japanese.
        /// </summary>
        public string[] goodE = new string[]{"没有这种事.","真的吗?\n谢谢","我很开心.",
        "多说.","谢谢."};
        public string[] badE = new string[]{"可怕的.","你是认真的吗?","那是什么?","讨厌的.",
        "令人厌恶的.","够了."};
        public string[] good2E = new string[]{"你看起来很可爱",
        "你的发型\n很可爱.","你看起来更瘦","你太可爱了","你看起来很美","你很可爱","你今天\n看起来不错","我喜欢你","...我爱你",
        "你很聪明"};
        public string[] bad2E = new string[]{"你很丑","令人厌恶的",
        "这是不合理的.","你变大了.","离开","真烦人","你的床上掉的有头发","我恨你","你是傻瓜","你是蠢货",
        "你是白痴","不切实际的"};
        public string[] b_good = new string[] {"またまた","ほんとに？","うれしいな",
        "もっと言ってよ","ありがとう"};
        public string[] b_bad = new string[] {"ひでえ","まじで言ってる？","なにそれ？","うざ",
        "きも","いいかげんにしろ"};
        public string[] b_good2 = new string[] {"かわいいね","かわいい髪型だね","やせた？","君かわいいね","美人"
        ,"素敵だね","きれいだよ","好きだよ","・・・好きだ","頭良いね"};
        public string[] b_bad2 = new string[] {"ブス","きもい","ださ","大飯ぐらい","あっち行けよ"
        ,"うざ","寝ぐせついてるぜ","きらいだ","バカ","あほ","ばーか","ださださじゃん"};
        #endregion
        /// <summary>
        /// teach and teachJ both have six entries and share the first three formulas; the last
        /// three are in Chinese in teach and in Japanese in teachJ, with \n marking line breaks.
        /// </summary>
        private string[] teach = new string[] {"E=mc^2","F=ma","f'=3x^2+x","营养在\n小肠中\n被吸收"
        ,"抗生素\n对病毒无效","爱迪生出生于\n1847年 "};
        private string[] teachJ = new string[] {"E=mc^2","F=ma","f'=3x^2+x"
        ,"栄養は小腸で\n吸収される","抗生物質は\nウイルスには\n効かない","エジソンは\n1847年に\n生まれた"};
        /// <summary>
        /// Entry 0 holds no name, so club names start at index 1; clubNameJ and clubNameE both have
        /// ten entries and line up index for index.
        /// </summary>
        public string[] clubNameJ = new string[]{"", "テニス", "水泳", "ゲーム", "空手","バスケ", "園芸", "音楽", "調理", "サッカー"};
        public string[] clubNameE = new string[]{"", "网球", "游泳", "游戏", "空手道","篮子", "园艺", "音乐", "烹饪", "足球"};
        #endregion
    #endregion
    #endregion

    #region METHODS
        #region COATS
        /// <summary>
        /// Fills in the cached bones, renderers and speech-bubble parts of character no2
        /// (Main.chcc[no2], with its scene object Main.ch[no2]). Every lookup runs only while its
        /// field is still null, so calling this again each time the character comes into view
        /// reuses what was found before.
        /// </summary>
        public void setupNPC2(int no2, bool flag){
            // This check comes before the re-enabling below, so at useLOD 3 or higher the
            // renderers keep whatever enabled state they had and no lookup runs.
            if(Main.chcc[no2].useLOD >= 3)
                return;

            // Hair, glasses, balloon and armband are re-enabled only when the reference already
            // exists; a null one is skipped here, and of these only Baloon and armBand can be
            // filled in further down.
            if(Main.chcc[no2].myHair && !Main.chcc[no2].myHair.enabled)
                Main.chcc[no2].myHair.enabled = true;
            if(Main.chcc[no2].myHair2 && !Main.chcc[no2].myHair2.enabled)
                Main.chcc[no2].myHair2.enabled = true;
            if(Main.chcc[no2].myHair3 && !Main.chcc[no2].myHair3.enabled)
                Main.chcc[no2].myHair3.enabled = true;
            if(Main.chcc[no2].myMegane && !Main.chcc[no2].myMegane.enabled)
                Main.chcc[no2].myMegane.enabled = true;
            if(Main.chcc[no2].Baloon && !Main.chcc[no2].Baloon.active)
                Main.chcc[no2].Baloon.SetActive(true);
            if(Main.chcc[no2].armBand && !Main.chcc[no2].armBand.enabled)
                Main.chcc[no2].armBand.enabled = true;

            if(Main.chcc[no2].type == 50 || Main.chcc[no2].type == 49 || Main.chcc[no2].type == 56){
                // The block runs only while playerTorso is still null and the object has a
                // joint_Torso child, tested through Unity's object-to-bool conversion; because the
                // block then sets playerTorso, later calls skip it.
                if(Main.chcc[no2].playerTorso == null && FindDeep(Main.ch[no2], "joint_Torso")){
                    // anim is filled only from a mecanim that was set before this pass; a mecanim
                    // found by the searches just below is not copied into anim in the same pass,
                    // and this block does not run again once playerTorso is set.
                    if(Main.chcc[no2].anim == null && Main.chcc[no2].mecanim != null)
                        Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
                    // Each search runs only while mecanim is still null, so the first name found
                    // wins; for type 50 the order is ZomOyaji_noRag, ZomOyaji_rag,
                    // ZomOyaji_nohead, zomOyaji.
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 50)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_noRag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 50)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_rag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 50)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_nohead");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 50)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "zomOyaji");
                    // Reimu_rag and then Reimu_norag are tried for all three types, after the type
                    // 50 names.
                    if(Main.chcc[no2].mecanim == null)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "Reimu_rag");
                    if(Main.chcc[no2].mecanim == null)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "Reimu_norag");

                    // Unlike the Hips branch, this branch assigns skinRender without a null check.
                    Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "U_Char").GetComponent<SkinnedMeshRenderer>();
                    Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "joint_Head");
                    Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "joint_Torso");
                    Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "joint_HipMaster");
                    Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                    Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                    Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "joint_Neck");
                }
            }
            else if(Main.chcc[no2].type != 45 && Main.chcc[no2].type != 47 && Main.chcc[no2].type != 52 && Main.chcc[no2].type != 53 && Main.chcc[no2].type != 54){
                // Every type outside 45, 47, 52, 53 and 54 that did not take the branch above
                // reaches here. The block needs playerHipmaster still null and a Hips child
                // present, and because it sets playerHipmaster it runs once.
                if(Main.chcc[no2].playerHipmaster == null && FindDeep(Main.ch[no2], "Hips")){
                    // This follows the same order as the joint_ branch: anim is copied only from a
                    // mecanim set before this pass.
                    if(Main.chcc[no2].anim == null && Main.chcc[no2].mecanim != null)
                        Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
                    // Type 48 first tries furyo_rag, then furyo_norag; if neither is found, the
                    // sex and model searches below still run for it.
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 48)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "furyo_rag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 48)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "furyo_norag");
                    // For example, sex 0 with model 1 skips the model 0 names and tries
                    // f05_h_noRag, then f05_h_rag; sex 1 ignores model and tries the m01 names.
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 0)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f02_h_noRag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 0)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f02_h_rag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 1)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f05_h_noRag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 1)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f05_h_rag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 1)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "m01_h_noRag");
                    if(Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 1)
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "m01_h_rag");

                    // Hips skeletons use Head, Spine and Neck where the joint_ skeleton uses
                    // joint_Head, joint_Torso and joint_Neck.
                    Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "Head");
                    Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "Spine");
                    Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "Hips");
                    Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                    Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                    Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
                    // 男女モデルのskinRenderを個別に取得
                    if(Main.chcc[no2].sex == 0 && Main.chcc[no2].skinRender == null)
                        Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
                    // A sex value other than 0 or 1 leaves skinRender as it was.
                    if(Main.chcc[no2].sex == 1 && Main.chcc[no2].skinRender == null)
                        Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
                }
            }
            // When no torso was found, playerTorso gets the hip bone, so afterwards playerTorso is
            // non-null whenever playerHipmaster is. This covers types 45, 47, 52, 53 and 54, which
            // take neither branch, if playerHipmaster was set elsewhere.
            if(Main.chcc[no2].playerTorso == null && Main.chcc[no2].playerHipmaster != null)
                Main.chcc[no2].playerTorso = Main.chcc[no2].playerHipmaster;

            // Types 50 and 54 stop here, so this method never gives them balloon, emotion sprite,
            // status text or heart particle references.
            if(Main.chcc[no2].type == 50 || Main.chcc[no2].type == 54)
                return;

            // Baloon must be set before Fukidasi, because Fukidasi is searched under Baloon rather
            // than under the whole character.
            if(Main.chcc[no2].Baloon == null)
                Main.chcc[no2].Baloon = FindDeep(Main.ch[no2],"characterUI");
            if(Main.chcc[no2].Fukidasi == null)
                Main.chcc[no2].Fukidasi = FindDeep(Main.chcc[no2].Baloon, "FukidasiImage");
            // FukidasiImage is the SpriteRenderer on a child named FukidasiImage, searched from
            // Main.ch[no2], while Fukidasi above is the GameObject of that name found under
            // Baloon.
            if(Main.chcc[no2].FukidasiImage == null)
                Main.chcc[no2].FukidasiImage = FindDeep(Main.ch[no2], "FukidasiImage").GetComponent<SpriteRenderer>();
            // Each sprite and its transform get their own FindDeep call, so if one is still null,
            // a later call looks it up again while the other stays cached.
            if(Main.chcc[no2].SmileImage == null)
                Main.chcc[no2].SmileImage = FindDeep(Main.ch[no2], "SmileImage").GetComponent<SpriteRenderer>();
            if(Main.chcc[no2].SmileTransform == null)
                Main.chcc[no2].SmileTransform = FindDeep(Main.ch[no2], "SmileImage").transform;
            if(Main.chcc[no2].NamidaImage == null)
                Main.chcc[no2].NamidaImage = FindDeep(Main.ch[no2], "NamidaImage").GetComponent<SpriteRenderer>();
            if(Main.chcc[no2].NamidaTransform == null)
                Main.chcc[no2].NamidaTransform = FindDeep(Main.ch[no2], "NamidaImage").transform;
            if(Main.chcc[no2].WarnImage == null)
                Main.chcc[no2].WarnImage = FindDeep(Main.ch[no2], "WarnImage").GetComponent<SpriteRenderer>();
            if(Main.chcc[no2].WarnTransform == null)
                Main.chcc[no2].WarnTransform = FindDeep(Main.ch[no2], "WarnImage").transform;
            // fukidasi, in lower case, is the TextMesh of FukidasiText, a different field from the
            // Fukidasi GameObject.
            if(Main.chcc[no2].fukidasi == null)
                Main.chcc[no2].fukidasi = FindDeep(Main.ch[no2], "FukidasiText").GetComponent<TextMesh>();
            if(Main.chcc[no2].StatusText == null)
                Main.chcc[no2].StatusText = FindDeep(Main.ch[no2], "StatusText").GetComponent<TextMesh>();
            if(Main.chcc[no2].StatusTextOutline == null)
                Main.chcc[no2].StatusTextOutline = FindDeep(Main.ch[no2], "StatusTextOutline").GetComponent<TextMesh>();
            if(Main.chcc[no2].heart == null)
                Main.chcc[no2].heart = FindDeep(Main.ch[no2], "HeartParticle").GetComponent<ParticleSystem>();

            // An armband is built only if isArmBand is set, no armband exists yet and the
            // character has a LeftArm child; after the first build armBand is non-null, so no
            // second one is made.
            if(Main.chcc[no2].isArmBand && Main.chcc[no2].armBand == null && FindDeep(Main.ch[no2], "LeftArm") != null){
                // The prefab is loaded from Resources at Yandere/ArmBand and created under
                // LeftArm, found again by a second FindDeep, at the world origin; the next lines
                // replace that with a local pose.
                GameObject ob = Instantiate(Resources.Load("Yandere/ArmBand"), Vector3.zero, Quaternion.identity, FindDeep(Main.ch[no2], "LeftArm").transform) as GameObject;
                // Unity appends (Clone) to instantiated names; removing it leaves the plain prefab
                // name, so ArmBand(Clone) becomes ArmBand.
                ob.name = ob.name.Replace("(Clone)", string.Empty);
                // The offset and rotation are fixed and set relative to the LeftArm bone.
                ob.transform.localPosition = new Vector3(-0.08f,-0.008f,0.003f);
                ob.transform.localRotation = Quaternion.Euler(-85.36f,194.9f,73.9f);
                Main.chcc[no2].armBand = ob.GetComponent<MeshRenderer>();
                Main.chcc[no2].armBand.enabled = true;
                // clubNo 100 uses armBands[2], 101 and 102 share armBands[3], 110 uses
                // armBands[1], and any other value, such as 5, falls to armBands[0]. The array
                // comes from this caller's own main field, not from Main.chcc[no2]. sharedMaterial
                // assigns the material asset itself rather than a per-renderer copy.
                if(Main.chcc[no2].clubNo == 100)
                    Main.chcc[no2].armBand.sharedMaterial = main.armBands[2];
                else if(Main.chcc[no2].clubNo == 101)
                    Main.chcc[no2].armBand.sharedMaterial = main.armBands[3];
                else if(Main.chcc[no2].clubNo == 102)
                    Main.chcc[no2].armBand.sharedMaterial = main.armBands[3];
                else if(Main.chcc[no2].clubNo == 110)
                    Main.chcc[no2].armBand.sharedMaterial = main.armBands[1];
                else
                    Main.chcc[no2].armBand.sharedMaterial = main.armBands[0];
            }
        }
        #endregion
        #endregion
    }
}
