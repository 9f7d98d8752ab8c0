/*
 * A single persistent controller that switches between the home, level-select, play and end
 * screens, starts levels through GameLogic and InputManager, plays button and success sounds and
 * toggles audio. Progress is one PlayerPrefs integer, clearedlevels. Awake uses it to brighten
 * unlocked level icons, OpenLevel uses it to gate level choice, and CompleteGame raises it.
 * currentLevel indexes levels, levenosprites and trans, and levelicons with an offset of one, so
 * these lists are expected to line up. Screen slides are 0.4-second LeanTween moves that
 * deactivate the screen when they finish.
 */
using System.Collections.Generic;
using GARTADOR;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region Variable;

    public static GameManager instance;
    #region UI;

    public RectTransform homeScreen, playScreen, endScreen,lvlslctscreen;
    void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its game object.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
        LogoAnim();
        // With clearedlevels = 2, this lights trans[0] and trans[1] and levelicons[1] and
        // levelicons[2]; levelicons[0] is not touched here, so the first icon keeps its scene
        // state.
        for(int i = 0;i < PlayerPrefs.GetInt("clearedlevels");i++)
        {
            trans [i].color = new Color(1,1,1,1);
            levelicons [i+1].color = new Color(1,1,1,1);
        }

    }


    public GameObject stopPlayingBtn;
    #endregion

    #region Level Stuff;

    public int currentLevel = 0;
    public List<Level> levels;
    public GameLogic logic;
    public CircleManager circles;
    public Button facebookbut;
    public  Button SFXbut;
    public Sprite SFXoff;
    public Sprite SFXon;
    public Button musicbut;
    public Sprite musicoff;
    public Sprite musicon;
    public RectTransform settings;
    /// <summary>
    /// Resets logic before InputManager, then lays out the grid and icons. The icons are placed
    /// from the world point under the screen's bottom-left corner. The level starts at x = 6 and
    /// slides to 0 in 0.4 seconds.
    /// </summary>
    public void StartGame(Level lvl)
    {
        logic.Reset(lvl);

        InputManager.instance.ResetLevel();
        lvl.InitGridPositions();

        var zero = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));

        InputManager.instance.level = lvl;
        InputManager.instance.InitIcons(zero.x, zero.y);

        lvl.transform.position = new Vector3(6, 0, 0);
        lvl.gameObject.SetActive(true);
        LeanTween.moveX(lvl.gameObject, 0,0.4f).setEaseOutCirc();

    }
    #endregion
      /// <summary>
      /// Both sounds share audioSource, so a button click restarts the source and cuts off a
      /// success clip that is still playing.
      /// </summary>
      public void PlayButtonSound()
    {
        audioSource.clip = buttonclickaudio;
        audioSource.Play();
    }
    public void SuccessSound()
    {
        audioSource.clip = finishAudio;
        audioSource.Play();
    }
  
    #region Home Screen
    /// <summary>
    /// Starts currentLevel immediately while the level-select screen slides off; the tutorial
    /// starts only when that slide ends.
    /// </summary>
    public void HomeStartAction()
    {PlayButtonSound();
        playScreen.gameObject.SetActive(true);
        endScreen.gameObject.SetActive(false);
        homeScreen.gameObject.SetActive(false);
        circles.MoveLeft();
        LeanTween.moveX(lvlslctscreen,-Screen.width,0.4f).setEaseOutCirc().setOnComplete(()=>{
            lvlslctscreen.gameObject.SetActive(false);
            tutorial.StartTutorial();
        });
              StartGame(levels[currentLevel]);

    }
    public void LvlSelectAction()
    {PlayButtonSound();
        lvlslctscreen.gameObject.SetActive(true);
        playScreen.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(false);
        homeScreen.gameObject.SetActive(false);
        lvlslctscreen.localPosition = Vector3.zero;
        // Fades in the current level's trans image and, one second later, the next level's icon.
        LeanTween.alpha(trans[currentLevel].rectTransform, 1, 1);
        LeanTween.alpha(levelicons[currentLevel+1].rectTransform, 1, 1).setDelay(1);
    }
    /// <summary>
    /// Shows the level-select screen beneath the home screen, then slides home off and deactivates
    /// it when the tween ends.
    /// </summary>
    public void StartoLvlSelectAction()
    {PlayButtonSound();
        playScreen.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(false);
        lvlslctscreen.gameObject.SetActive(true);
        LeanTween.moveX(homeScreen, -Screen.height, 0.4f).setEaseOutCirc().setOnComplete(()=>{
            homeScreen.gameObject.SetActive(false);

        });
    }
    #endregion

    #region End Screen 

    /// <summary>
    /// currentLevel is unchanged here, so this retries the level that was just finished.
    /// </summary>
    public void EndStartAction()
    {PlayButtonSound();
        playScreen.gameObject.SetActive(true);
        homeScreen.gameObject.SetActive(false);
        LeanTween.moveX(endScreen, -Screen.width, 0.4f).setEaseOutCirc().setOnComplete(()=>{
        endScreen.gameObject.SetActive(false);
        });
             StartGame(levels[currentLevel]);
    }

    public void NextLevelAction()
    {PlayButtonSound();
        playScreen.gameObject.SetActive(true);
        endScreen.gameObject.SetActive(false);
        homeScreen.gameObject.SetActive(false);
        // The unlock marks use the finished level's index, so they must run before currentLevel moves
        // on. After the last level the first one comes again.
        trans[currentLevel].color = new Color(1,1,1,1);
        levelicons[currentLevel+1].color = new Color(1,1,1,1);
        LeanTween.moveX(endScreen, -Screen.height, 0.4f).setEaseOutCirc().setOnComplete(()=>{
            endScreen.gameObject.SetActive(false);
            tutorial.StartTutorial();
        });
        currentLevel = (currentLevel + 1) % levels.Count;
        StartGame(levels[currentLevel]);
    }

    /// <summary>
    /// Toggles a fan of three buttons, using the facebook button's active state as the open flag.
    /// Opening dims the settings image to alpha 0.4 and moves the buttons by the settings width:
    /// facebook down, SFX right, music left, and both of those up by half a width. Closing applies
    /// the opposite offsets from the current positions and deactivates each button when its tween
    /// ends.
    /// </summary>
    public void SettingsAction()
    {PlayButtonSound();
        if(!facebookbut.gameObject.activeSelf)
        {
            float width = settings.rect.width;
            LeanTween.alpha(settings, 0.4f, 0.4f).setRecursive(false);

            facebookbut.gameObject.SetActive(true);
            SFXbut.gameObject.SetActive(true);
            musicbut.gameObject.SetActive(true);
            LeanTween.moveY(facebookbut.gameObject, facebookbut.transform.position.y - width, 0.4f).setEaseOutQuad();
            LeanTween.move(SFXbut.gameObject, new Vector3(SFXbut.transform.position.x + width, SFXbut.transform.position.y + width/2, SFXbut.transform.position.z), 0.4f).setEaseOutQuad();
            LeanTween.move(musicbut.gameObject, new Vector3(musicbut.transform.position.x - width, musicbut.transform.position.y + width/2, musicbut.transform.position.z), 0.4f).setEaseOutQuad();
        }
        else
        {
            float width = settings.rect.width;
            LeanTween.alpha(settings, 1, 0.4f).setRecursive(false);
            LeanTween.moveY(facebookbut.gameObject, facebookbut.transform.position.y+width, 0.4f).setEaseInQuad().setOnComplete(()=>{
                facebookbut.gameObject.SetActive(false);
            });
            LeanTween.move(SFXbut.gameObject, new Vector3(SFXbut.transform.position.x - width, SFXbut.transform.position.y - width/2, SFXbut.transform.position.z), 0.4f).setEaseInQuad().setOnComplete(()=>{
                SFXbut.gameObject.SetActive(false);
            });
            LeanTween.move(musicbut.gameObject, new Vector3(musicbut.transform.position.x + width, musicbut.transform.position.y - width/2, musicbut.transform.position.z), 0.4f).setEaseInQuad().setOnComplete(()=>{
                musicbut.gameObject.SetActive(false);
            });
        }
    }
    public Image lightred;
    public Image lightgreen;
    public Image lightblue;

    /// <summary>
    /// Moves the three logo lights back and forth by a tenth of the settings width, starting one
    /// second apart.
    /// </summary>
    public void LogoAnim()
    {
        float offset = settings.rect.width/10;
        LeanTween.moveLocalX(lightred.gameObject, lightred.transform.localPosition.x+offset, 1.5f).setEaseInOutQuad().setLoopPingPong(0).setDelay(0);
        LeanTween.moveLocalX(lightgreen.gameObject, lightgreen.transform.localPosition.x+offset, 1.5f).setEaseInOutQuad().setLoopPingPong(0).setDelay(1);
        LeanTween.moveLocalX(lightblue.gameObject, lightblue.transform.localPosition.x+offset, 1.5f).setEaseInOutQuad().setLoopPingPong(0).setDelay(2);
    }

    /// <summary>
    /// The current sprite is the music state: while it is musicon, a press mutes the background
    /// source and shows musicoff; otherwise it unmutes.
    /// </summary>
    public void ChangeMusicLogo()
    {PlayButtonSound();
        if(musicbut.image.sprite == musicon)
        {
            musicbut.image.sprite = musicoff;
            backgroundSource.mute = true;
        }
        else
        {
            musicbut.image.sprite = musicon;
            backgroundSource.mute = false;
        }
    }
    public Sprite levelopen;
    public Sprite levelclosed;
    public List<Image> levelicons;
    public List<Image> trans;
    public Image levelnoimage;
    public List<Sprite> levenosprites;
    public Image starsimage;
    public List<Sprite> starsprites;
    /// <summary>
    /// Level n opens only when clearedlevels &gt;= n, so with 2 cleared, indexes 0, 1 and 2 can
    /// start; other levels only play the click sound.
    /// </summary>
    public void OpenLevel(int level)
    {PlayButtonSound();
        if(PlayerPrefs.GetInt("clearedlevels") >= level)
        {
            currentLevel = level;
            HomeStartAction();
        }

    }

    #endregion

    public void ChangeSFXLogo()
    {PlayButtonSound();
        // Muting audioSource also silences the later button and success clips, since they play
        // through the same source.
        if(SFXbut.image.sprite == SFXon)
        {
            SFXbut.image.sprite = SFXoff;
            audioSource.mute = true;
        }
        else
        {
            SFXbut.image.sprite =  SFXon;
            audioSource.mute = false;
        }
    }
    public TutorialScreen tutorial;
    public AudioSource backgroundSource;
    public AudioSource audioSource;
    public AudioClip buttonclickaudio;
    public AudioClip finishAudio;
    #region Others;
    /// <summary>
    /// star comes from GameLogic as 1 to 3 and selects starsprites[star-1]. The end screen drops
    /// from Screen.height to 0, and the finished level is hidden only when that drop ends. The
    /// other screens are reset to the origin so that later slides start from place.
    /// </summary>
    public void CompleteGame(int star)
    {
        SuccessSound();
        playScreen.gameObject.SetActive(false);
        homeScreen.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(true);
        endScreen.localPosition = new Vector3(0,Screen.height,0);
        LeanTween.moveLocalY(endScreen.gameObject, 0, 0.4f).setEaseOutQuad().setOnComplete(()=>{
            var lvl = levels[currentLevel];
            lvl.gameObject.SetActive(false);
        });

        playScreen.localPosition = Vector3.zero;
        homeScreen.localPosition = Vector3.zero;
        lvlslctscreen.localPosition = Vector3.zero;
        levelnoimage.sprite = levenosprites[currentLevel];
        // Progress only grows: finishing index 1 with clearedlevels = 1 gives max(1, 2) = 2, which
        // unlocks index 2, while clearedlevels = 5 stays 5.
        int cur = Mathf.Max(PlayerPrefs.GetInt("clearedlevels"),currentLevel+1);
        starsimage.sprite = starsprites[star-1];

        PlayerPrefs.SetInt("clearedlevels", cur);
    }
    #endregion
    #endregion
}
