/*
 * Runs the level progression of the game: it holds lives, score and the current level, and paces
 * enemy speed and spawn rate across ten levels. Start reads the difficulty from PlayerPrefs and
 * can jump ahead to a start level taken from the GUIs component. Four seconds later it makes the
 * first levelActualization call. Each levelActualization call counts one enemy off the level,
 * steps Speed up and spawnRate down, and when the count runs out moves to the next level. There
 * previousLevelConf, levelParmActualization and levelsSpeedIncrease run in that order to set the
 * new start values, targets and per-call steps. Restart and gOver reset or stop the run through
 * the Spawner.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{

    /// <summary>
    /// Start casts actualLevel straight to this enum, so there 0 gives Limbo; levelActualization
    /// instead assigns each member by name for level numbers 1 to 10, so after the first level
    /// change Limbo stands for level 1.
    /// </summary>
    public enum levels {Limbo, Lustful, Gluttonous, Avaricious, Wrathful, Heretical, Violent, Fraudulent, Treacherous, CenterOfHell};
        public levels levelType;

            /// <summary>
            /// System.NonSerialized keeps the inspector from storing a value, so the initializers
            /// here and in the config classes below are the values every scene starts with; restart
            /// writes the same numbers back for lives, score, powers, enemies and addLives.
            /// </summary>
            [System.NonSerialized]
            public int lives = 3;
            [System.NonSerialized]
            public int score = 0;
            [System.NonSerialized]
            public float powers = 0.1f;
            [System.NonSerialized]
            public float enemies = 0.9f;
            /// <summary>
            /// Level number in play: 0 before the first level starts, then 1 to 10 as
            /// levelActualization advances; each advance also saves it to PlayerPrefs under
            /// actualLevel.
            /// </summary>
            public int actualLevel = 0;
            /// <summary>
            /// Enemies left in the current level; levelParmActualization loads it from the level
            /// config and levelActualization takes one off per call, moving on when it drops below
            /// 1.
            /// </summary>
            [HideInInspector()]
            public int actualEnemiesInLevel = 0;
            /// <summary>
            /// Total enemies of the current level, set together with actualEnemiesInLevel but not
            /// counted down.
            /// </summary>
            [HideInInspector()]
            public int allEnemies = 0;
            [System.NonSerialized]
            public float addLives = 0.05f;
            [System.NonSerialized]
            public int maxNewLifes = 3;
            /// <summary>
            /// Copied from the level config's maxInLine; restart sets it back to 1 before level 1
            /// loads its own value.
            /// </summary>
            public int maxEnemiesInLine = 1;
            /// <summary>
            /// Targets for the current level: Speed climbs toward maxSpeed and spawnRate falls
            /// toward minSpawnRate, both already shifted by the difficulty offsets.
            /// </summary>
            private float maxSpeed;
            private float minSpawnRate;
            private float speedDifference;
            /// <summary>
            /// Per-call steps computed by levelsSpeedIncrease; they stay 0 until the first level
            /// loads, so the opening levelActualization call leaves Speed and spawnRate unchanged.
            /// </summary>
            private float speedIncrease;
            private float spawnRateDifference;
            private float SpawnRateIncrease;
            [System.NonSerialized]
            public float pitch = 1f;

                    //DIFF CONFIGS//

                    [System.Serializable]
                    public class LimboConfig{
                        /// <summary>
                        /// Per-level tuning: enemy count, maxInLine, the speed reached at the
                        /// level's end and the spawn value reached there. Because each field is
                        /// NonSerialized, inspector edits are not kept and these initializers
                        /// define the level.
                        /// </summary>
                        [System.NonSerialized]
                        public int enemies = 50;
                        [System.NonSerialized]
                        public int maxInLine = 2;
                        [System.NonSerialized]
                        public float speed = 13f;
                        [System.NonSerialized]
                        public float spawn = 0.25f;
                        }
                        public LimboConfig limboCfg;

                    [System.Serializable]
                    public class LustfulConfig{
                        [System.NonSerialized]
                        public int enemies = 75;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 14f;
                        [System.NonSerialized]
                        public float spawn = 0.23f;
                    }
                    public LustfulConfig lustCfg;

                    [System.Serializable]
                    public class GluttonousConfig{
                        [System.NonSerialized]
                        public int enemies = 100;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 15f;
                        [System.NonSerialized]
                        public float spawn = 0.225f;
                    }
                    public GluttonousConfig gluttCfg;

                    [System.Serializable]
                    public class AvariciousConfig{
                        [System.NonSerialized]
                        public int enemies = 125;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 16f;
                        [System.NonSerialized]
                        public float spawn = 0.22f;
                    }
                    public AvariciousConfig avatiCfg;

                    [System.Serializable]
                    public class WrathfulConfig{
                        [System.NonSerialized]
                        public int enemies = 150;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 16.5f;
                        [System.NonSerialized]
                        public float spawn = 0.215f;
                    }
                    public WrathfulConfig wrathCfg;

                    [System.Serializable]
                    public class HereticalConfig{
                        [System.NonSerialized]
                        public int enemies = 175;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 17f;
                        [System.NonSerialized]
                        public float spawn = 0.21f;
                    }
                    public HereticalConfig heretCfg;

                    [System.Serializable]
                    public class ViolentConfig{
                        [System.NonSerialized]
                        public int enemies = 200;
                        [System.NonSerialized]
                        public int maxInLine = 2;
                        [System.NonSerialized]
                        public float speed = 17f;
                        [System.NonSerialized]
                        public float spawn = 0.208f;
                    }
                    public ViolentConfig violeCfg;

                    [System.Serializable]
                    public class FraudulentConfig{
                        [System.NonSerialized]
                        public int enemies = 225;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 17.3f;
                        [System.NonSerialized]
                        public float spawn = 0.203f;
                    }
                    public FraudulentConfig fraudCfg;

                    [System.Serializable]
                    public class TreacherousConfig{
                        [System.NonSerialized]
                        public int enemies = 250;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        [System.NonSerialized]
                        public float speed = 17.8f;
                        [System.NonSerialized]
                        public float spawn = 0.2f;
                    }
                    public TreacherousConfig treachCfg;

                    [System.Serializable]
                    public class centerOfHellConfig{
                        /// <summary>
                        /// The last level's counter is far too large to run out in play, and
                        /// levelActualization also never advances past level 10, so this stays the
                        /// final level.
                        /// </summary>
                        [System.NonSerialized]
                        public int enemies = 99999999;
                        [System.NonSerialized]
                        public int maxInLine = 3;
                        /// <summary>
                        /// Lower than the previous level's 17.8, so levelsSpeedIncrease gives a
                        /// negative step here and Speed drifts down toward 2 plus the difficulty
                        /// offset.
                        /// </summary>
                        [System.NonSerialized]
                        public float speed = 2f;
                        [System.NonSerialized]
                        public float spawn = 0.2f;
                    }
                    public centerOfHellConfig centerCfg;

                    [System.Serializable]
                    public class previousLevelConfig{
                        /// <summary>
                        /// Holds the config of the level before the one being loaded, filled by
                        /// previousLevelConf; levelParmActualization starts Speed and spawnRate
                        /// from it. Only its speed and spawn fields are read in this class.
                        /// </summary>
                        public int enemies = 2500;
                        [System.NonSerialized]
                        public float speed = 13f;
                        [System.NonSerialized]
                        public float spawn = 0.2f;
                    }
                    public previousLevelConfig previousCfg;

        //FIM DIFF CONFIG//

            //GUIs controlls;
            GameObject guiObj;
            /// <summary>
            /// Found through the Controlls tag in Start; used for the start level, the level-up
            /// display and game over.
            /// </summary>
            GUIs guiScr;

            /// <summary>
            /// Not assigned in this class; startGame, gOver and restart use it without a null
            /// check, so it has to be set before any of them runs.
            /// </summary>
            [System.NonSerialized]
            public Spawner spawnerScr;
            /// <summary>
            /// MyPlayer.Start writes itself here; restart uses it to give control back to the
            /// player.
            /// </summary>
            [System.NonSerialized]
            public MyPlayer playerScr;

            /// <summary>
            /// False on levels 1 to 3 and true from level 4 onward, set in the levelActualization
            /// switch.
            /// </summary>
            public bool spawnLife;

            /// <summary>
            /// When levelActualization advances to this level number it ends the run through gOver
            /// and sets lives to 0.
            /// </summary>
            [System.NonSerialized]
            public int maxFreeVerLevels = 11;

            //SPAWN VARS
            public float Speed = 3f;
            /// <summary>
            /// Speed and spawnRate are the live pacing values; levelParmActualization resets them
            /// at each level start and levelActualization moves them one step per call.
            /// </summary>
            public float spawnRate = 1.5f;

            //teste
            public int teste;

            public string stringTest = "";

            //diff configs floats
            private float diffEnemies;
            /// <summary>
            /// Offsets from the difficulty setting, added to every level's target speed and spawn
            /// value and, from level 2 on, to the start values too.
            /// </summary>
            private float diffSpeed;
            private float diffSpawn;

            //camera shake
            public CameraShake camShake;
            /// <summary>
            /// Scene objects switched on as levels advance; previousLevelConf turns on the whole
            /// set for the levels already passed, which matters when a run starts at a later level.
            /// </summary>
            public GameObject Devil;
            public GameObject Devil2;
            public GameObject Devil3;
            public GameObject Devil4;
            [SerializeField] public GameObject fireRain;
            [SerializeField] public GameObject smokeDust;
            /// <summary>
            /// previousLevelConf for levels 8 to 10 and the level 8 case both index entries 0 and
            /// 1, so the array needs at least two elements.
            /// </summary>
            [SerializeField] public GameObject[] DiabloFire;
            
            /// <summary>
            /// Forwards to the CameraShake that Start fetches from this same object, which replaces
            /// any value set in the inspector.
            /// </summary>
            public void CameraShake(){
                this.camShake.Shake();
            }

            /// <summary>
            /// Maps the diffLvl preference to offsets: 0 is Easy, 1 Normal, 2 Hard, anything else
            /// Normal. PlayerPrefs.GetInt returns 0 for a missing key, so a player who never chose
            /// a difficulty gets Easy.
            /// </summary>
            private void diffLvlconfig(){
                if (PlayerPrefs.GetInt("diffLvl") == 0){
                   diffEnemies = 0;
                   // Easy example: on level 1 the target speed drops from 13 to 11 and the target
                   // spawn value rises from 0.25 to 0.35.
                   diffSpeed = -2f;
                   diffSpawn = 0.1f;
                  Debug.Log("diffLVL - EASY");
                } else if (PlayerPrefs.GetInt("diffLvl") == 1){
                    diffEnemies = 0;
                    diffSpeed = 0;
                    diffSpawn = 0;
                    Debug.Log("diffLVL - Normal");
                } else if (PlayerPrefs.GetInt("diffLvl") == 2){
                    diffEnemies = 0;
                    diffSpeed = 1f;
                    diffSpawn = -0.1f;
                    Debug.Log("diffLVL - Hard");
                } else {
                    //just in case!//  
                    diffEnemies = 0;
                    diffSpeed = 0;
                    diffSpawn = 0;
                    Debug.Log("!!! no DiffLVL- Normal !!!");
                }
               
            }

            /// <summary>
            /// Fills previousCfg with the config of the level before actualLevel and switches on
            /// the scene objects of the levels already passed, each behind a null test. It reads
            /// actualLevel, so levelActualization calls it after the increment and before
            /// levelParmActualization; level 0 and levels above 10 change nothing.
            /// </summary>
            public void previousLevelConf(){
                // Level 1 has no predecessor, so fixed start values are used, and
                // levelParmActualization adds no difficulty offset to them.
                if (actualLevel == 1){
                   previousCfg.enemies = 3;
                   previousCfg.speed = 3f;
                   previousCfg.spawn = 1.3f;
                }
                if (actualLevel == 2){
                   previousCfg.enemies = limboCfg.enemies;
                   previousCfg.speed = limboCfg.speed;
                   previousCfg.spawn = limboCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                } 
                if (actualLevel == 3){ 
                   previousCfg.enemies = lustCfg.enemies;
                   previousCfg.speed = lustCfg.speed;
                   previousCfg.spawn = lustCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                }
                if (actualLevel == 4){
                   previousCfg.enemies = gluttCfg.enemies;
                   previousCfg.speed = gluttCfg.speed;
                   previousCfg.spawn = gluttCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                }
                if (actualLevel == 5){
                   previousCfg.enemies = avatiCfg.enemies;
                   previousCfg.speed = avatiCfg.speed;
                   previousCfg.spawn = avatiCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                   if (Devil4)
                   Devil4.SetActive(true);
                } 
                if (actualLevel == 6){
                   previousCfg.enemies = wrathCfg.enemies;
                   previousCfg.speed = wrathCfg.speed;
                   previousCfg.spawn = wrathCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                   if (Devil4)
                   Devil4.SetActive(true);
                   if (fireRain)
                   fireRain.SetActive(true);
                }
                if (actualLevel == 7){
                   previousCfg.enemies = heretCfg.enemies;
                   previousCfg.speed = heretCfg.speed;
                   previousCfg.spawn = heretCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                   if (Devil4)
                   Devil4.SetActive(true);
                   if (fireRain)
                   fireRain.SetActive(true);
                   if (smokeDust)
                   smokeDust.SetActive(true);
                }
                if (actualLevel == 8){
                   previousCfg.enemies = violeCfg.enemies;
                   previousCfg.speed = violeCfg.speed;
                   previousCfg.spawn = violeCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                   if (Devil4)
                   Devil4.SetActive(true);
                   if (fireRain)
                   fireRain.SetActive(true);
                   if (smokeDust)
                   smokeDust.SetActive(true);
                   // The pair is switched on only when both entries are present; if either is
                   // missing, neither is activated.
                   if (DiabloFire[0] && DiabloFire[1]){
                   DiabloFire[0].SetActive(true);
                   DiabloFire[1].SetActive(true);
                   }
                }
                if (actualLevel == 9){
                   previousCfg.enemies = fraudCfg.enemies;
                   previousCfg.speed = fraudCfg.speed;
                   previousCfg.spawn = fraudCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                   if (Devil4)
                   Devil4.SetActive(true);
                   if (fireRain)
                   fireRain.SetActive(true);
                   if (smokeDust)
                   smokeDust.SetActive(true);
                   if (DiabloFire[0] && DiabloFire[1]){
                   DiabloFire[0].SetActive(true);
                   DiabloFire[1].SetActive(true);
                   }
                }
                if (actualLevel == 10){
                   previousCfg.enemies = treachCfg.enemies;
                   previousCfg.speed = treachCfg.speed;
                   previousCfg.spawn = treachCfg.spawn;
                   if (Devil)
                   Devil.SetActive(true);
                   if (Devil2)
                   Devil2.SetActive(true);
                   if (Devil3)
                   Devil3.SetActive(true);
                   if (Devil4)
                   Devil4.SetActive(true);
                   if (fireRain)
                   fireRain.SetActive(true);
                   if (smokeDust)
                   smokeDust.SetActive(true);
                   if (DiabloFire[0] && DiabloFire[1]){
                   DiabloFire[0].SetActive(true);
                   DiabloFire[1].SetActive(true);
                   }
                }
            }

            /// <summary>
            /// Lets the spawner begin; restart sets the same flag itself.
            /// </summary>
            public void startGame(){
                spawnerScr.gameStart = true;
            }
            
            /// <summary>
            /// Order matters: the GUIs component must be found before its start level is read, and
            /// diffLvlconfig must run before the first levelParmActualization uses the offsets.
            /// </summary>
            void Start () 
            {
                        guiObj = GameObject.FindWithTag("Controlls");
                        guiScr = guiObj.GetComponent<GUIs>();
                
                camShake = GetComponent<CameraShake>();
                diffLvlconfig();
                guiScr.getManager();
                // Example: startFromLevel 4 sets actualLevel to 3, and the delayed
                // levelActualization call then advances to level 4, with previousLevelConf loading
                // level 3's config and scenery. Values of 1 or less leave actualLevel at 0, so the
                // run starts on level 1.
                if (guiScr.startFromLevel > 1){
                actualLevel = (guiScr.startFromLevel - 1); 
                }
                   levelType = (levels)actualLevel;
                      Debug.Log("actual level " + actualLevel);
                // The first level is loaded four seconds after Start, not at once.
                StartCoroutine(wait());
            }
                //restart option//
                public void Restart(){
                StartCoroutine(restart());
                Debug.Log("restarting");
                }
                /// <summary>
                /// Clears the pooled enemies, waits a frame, resets the run values and actualLevel
                /// to 0, waits another frame, then loads level 1 through levelActualization before
                /// switching the spawner back on.
                /// </summary>
                IEnumerator restart(){
                    spawnerScr.enemyPool.UnspawnAll();
                    yield return new WaitForEndOfFrame();
                                score = 0;
                                lives = 3;
                                powers = 0.1f;
                                enemies = 0.9f;
                                addLives = 0.05f;   
                                maxEnemiesInLine = 1; 
                                actualEnemiesInLevel = 0;
                                playerScr.canControll = true;
                                // With the counter at 0 and actualLevel at 0, the next
                                // levelActualization call drops the counter to -1 and advances to
                                // level 1.
                                actualLevel = 0;
                    yield return new WaitForEndOfFrame();
                    levelActualization();
                    spawnerScr.gameStart = true;
                }
                
            //gameOver//
            public void gOver(){
                // Stops spawning, then hands the end of the run to the GUI; lives are not changed
                // here.
                spawnerScr.gameStart = false;
                guiScr.gOver();
            }
            
            //level vars@controll//
            public void levelParmActualization(int enemies, int maxInLine, float speed, float spawn){
                // The parameter enemies hides the float field of the same name, so
                // actualEnemiesInLevel and allEnemies get the level's count. Speed and spawnRate
                // restart from the previous level's values, and the targets are the new level's
                // values plus the difficulty offsets.
                Speed = previousCfg.speed;
                spawnRate = previousCfg.spawn;
                // From level 2 on, the previous target as the difficulty shifted it, which is
                // where the last level ended.
                if (actualLevel > 1){
                    Speed += diffSpeed;
                    spawnRate += diffSpawn;
                }
                actualEnemiesInLevel = enemies;
                maxEnemiesInLine = maxInLine;
                maxSpeed = (speed + diffSpeed);
                minSpawnRate = (spawn + diffSpawn);
                allEnemies = enemies;
                Debug.Log("maxEnemiesInLine " + maxEnemiesInLine + " | maxSpeed " + maxSpeed + " | minSpawnRate  | " + minSpawnRate);
            }
           
            /// <summary>
            /// Coroutine that delays the first level load by four seconds; Start runs it.
            /// </summary>
            public IEnumerator wait(){
                yield return new WaitForSeconds(4f);
                levelActualization(); 
            }
            
            /// <summary>
            /// Spreads the gap between the start values and the targets over the level's enemy
            /// count, so after that many levelActualization calls Speed equals maxSpeed and
            /// spawnRate equals minSpawnRate. Example on Normal, level 1: Speed goes from 3 to 13
            /// over 50 calls, 0.2 per call, and spawnRate from 1.3 to 0.25, 0.021 per call. It
            /// divides by actualEnemiesInLevel, which every config keeps above zero.
            /// </summary>
            public void levelsSpeedIncrease(){
                speedDifference = (maxSpeed - Speed);
                speedIncrease = (speedDifference/actualEnemiesInLevel);
                spawnRateDifference = (spawnRate - minSpawnRate);
                SpawnRateIncrease = (spawnRateDifference/actualEnemiesInLevel);
            }
                    
            /// <summary>
            /// Counts one enemy off the current level and applies one speed and spawn step; when
            /// the count falls below 1 while lives remain and the level is not 10, it advances and
            /// loads the next level's settings.
            /// </summary>
            public void levelActualization(){
                // The step is applied before the level check, so on the call that finishes a level
                // Speed reaches the old target just before the new level resets it.
                actualEnemiesInLevel--;
                Speed = (Speed + speedIncrease); 
                spawnRate = (spawnRate - SpawnRateIncrease); 
                
                 // A run with no lives left never advances, and neither does level 10.
                 if (actualEnemiesInLevel < 1 && lives!=0 && actualLevel!=10){
                     actualLevel++;
                     // PlayerPrefs.Save writes the reached level to disk now instead of waiting
                     // for a normal quit.
                     PlayerPrefs.SetInt("actualLevel", actualLevel);
                     PlayerPrefs.Save();

                     // Ends the run when the level number reaches maxFreeVerLevels; the level
                     // setup below still runs afterwards.
                     if (actualLevel == this.maxFreeVerLevels){
                     gOver();
                     playerScr.canControll = false;
                     lives = 0;
                     Debug.Log("GameOver");
                     } 

                    // The GUI is told about the new level before the config switch runs.
                    guiScr.levelplus(actualLevel);
                    // Must run before the switch, because levelParmActualization reads
                    // previousCfg.
                    previousLevelConf();
                    switch (actualLevel) {
                        case 1: //Limbo
                        levelType = levels.Limbo;
                        // levelParmActualization has to come before levelsSpeedIncrease, which
                        // reads the start values, targets and count it sets.
                        levelParmActualization(limboCfg.enemies, limboCfg.maxInLine, limboCfg.speed, limboCfg.spawn);
                        this.spawnLife = false;
                        levelsSpeedIncrease();
                        Debug.Log("limbo enemy " + actualEnemiesInLevel);
                        
                        // Each case unlocks index actualLevel minus 1, so level 1 unlocks 0 and
                        // level 10 unlocks 9.
                        OnlineServices.Instance.UnlockArchivment(0);
                    break;
                    
                    case 2: //Lustful
                        levelType = levels.Lustful;
                        levelParmActualization(lustCfg.enemies, lustCfg.maxInLine, lustCfg.speed, lustCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = false;
                        Debug.Log("lustful enemy " + actualEnemiesInLevel);
                        OnlineServices.Instance.UnlockArchivment(1);
                        // Unlike in previousLevelConf, the scene objects in these cases are used
                        // without a null check.
                        Devil.SetActive(true);
                    break;
                    
                    case 3: //Gluttonous
                        levelType = levels.Gluttonous;
                        levelParmActualization(gluttCfg.enemies, gluttCfg.maxInLine, gluttCfg.speed, gluttCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = false;
                        Debug.Log("gluttonous enemy " + actualEnemiesInLevel);
                        Devil2.SetActive(true);
                        OnlineServices.Instance.UnlockArchivment(2);
                    break;
                    
                    case 4: //Avaricious
                        levelType = levels.Avaricious;
                        levelParmActualization(avatiCfg.enemies, avatiCfg.maxInLine, avatiCfg.speed, avatiCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("avaricious enemy " + actualEnemiesInLevel);
                        smokeDust.SetActive(true);
                        OnlineServices.Instance.UnlockArchivment(3);
                    break;
                    
                    case 5: //Wrathful
                        levelType = levels.Wrathful;
                        levelParmActualization(wrathCfg.enemies, wrathCfg.maxInLine, wrathCfg.speed, wrathCfg.spawn);
						levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("wrathful enemy " + this.actualEnemiesInLevel);
                        Devil3.SetActive(true);
                        OnlineServices.Instance.UnlockArchivment(4);
                    break;
                    
                    case 6: //Heretical
                        levelType = levels.Heretical;
                        levelParmActualization(heretCfg.enemies, heretCfg.maxInLine, heretCfg.speed, heretCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("heretical enemy " + this.actualEnemiesInLevel);
                        Devil4.SetActive(true);
                        OnlineServices.Instance.UnlockArchivment(5);
                    break;
                    
                    case 7: //Violent
                        levelType = levels.Violent;
                        levelParmActualization(violeCfg.enemies, violeCfg.maxInLine, violeCfg.speed, violeCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("violent enemy " + this.actualEnemiesInLevel);
                        fireRain.SetActive(true);
                        OnlineServices.Instance.UnlockArchivment(6);
                    break;
                                
                    case 8: //Fraudulent
                        levelType = levels.Fraudulent;
                        levelParmActualization(fraudCfg.enemies, fraudCfg.maxInLine, fraudCfg.speed, fraudCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("fraudulent enemy " + this.actualEnemiesInLevel);
                        DiabloFire[0].SetActive(true);
                        DiabloFire[1].SetActive(true);
                        OnlineServices.Instance.UnlockArchivment(7);
                    break;
                    
                    case 9: //Treacherous
                        levelType = levels.Treacherous;
                        levelParmActualization(treachCfg.enemies, treachCfg.maxInLine, treachCfg.speed, treachCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("treacherous enemy " + this.actualEnemiesInLevel);
                        OnlineServices.Instance.UnlockArchivment(8);
                    break;
                    
                    case 10: //CenterOfHell
                        levelType = levels.CenterOfHell;
                        // The 99999999 count and the actualLevel != 10 guard keep this as the
                        // final level.
                        levelParmActualization(centerCfg.enemies, centerCfg.maxInLine, centerCfg.speed, centerCfg.spawn);
                        levelsSpeedIncrease();
                        this.spawnLife = true;
                        Debug.Log("treacherous enemy " + this.actualEnemiesInLevel);
                        OnlineServices.Instance.UnlockArchivment(9);
                    break;
                }
               }
            }
}
