using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the inspector wires it in the engine: one object per manager
/// with every field set. Build it again after FrameLoop.Reset, with PlayerPrefs kept, to restart.
/// </summary>
public class Scene {

    public PlayerPrefsManager PPM;
    public SoundController SC;
    public TextManager TM;
    public PluginsManager PM;
    public ShopManager SM;
    public TakeScreenshot TS;
    public TestGPGMenu GPG;
    public UpgradeManager UM;
    public SpinnerShopManager SSM;

    // Buttons the scene wires to the scripts' public methods.
    public Button ShareButton;
    public Button LeaderboardButton;
    public Button AchievementsButton;
    public Button CloseShopButton;
    public Button OpenShopButton;

    public static Scene Build()
    {
        var scene = new Scene();

        scene.PPM = Add<PlayerPrefsManager>("PlayerPrefsManager", null);

        scene.SC = Add<SoundController>("SoundController", null);
        scene.SC.PurchaseUpgradeSound = Add<AudioSource>("PurchaseUpgradeSound", scene.SC.transform);
        scene.SC.OpenShopPanelSound = Add<AudioSource>("OpenShopPanelSound", scene.SC.transform);

        // Every Text field gets a label of its own, named after the field.
        scene.TM = Add<TextManager>("TextManager", null);
        scene.TM.PPM = scene.PPM;
        foreach (var field in typeof(TextManager).GetFields().Where(f => f.FieldType == typeof(Text)))
            field.SetValue(scene.TM, Add<Text>(field.Name, scene.TM.transform));

        var um = scene.UM = Add<UpgradeManager>("UpgradeManager", null);
        um.PPM = scene.PPM;
        um.TM = scene.TM;
        um.SC = scene.SC;
        um.PurchaseSpeedButton = PurchaseButton("PurchaseSpeedButton", um.transform);
        um.PurchaseGreaseButton = PurchaseButton("PurchaseGreaseButton", um.transform);
        um.PurchaseRestlessButton = PurchaseButton("PurchaseRestlessButton", um.transform);
        um.SpeedShopButton = ShopButton("SpeedShopButton", um.transform);
        um.GreaseShopButton = ShopButton("GreaseShopButton", um.transform);
        um.RestlessShopButton = ShopButton("RestlessShopButton", um.transform);
        um.SettingShopButton = Add<Button>("SettingShopButton", um.transform);
        um.SpinnerShopButton = Add<Button>("SpinnerShopButton", um.transform);
        um.speedArrowInitialPos = new GameObject("speedArrowInitialPos");
        um.greaseArrowInitialPos = new GameObject("greaseArrowInitialPos");
        um.restlessArrowInitialPos = new GameObject("restlessArrowInitialPos");
        // The panel stands open where it starts; PanelDownPos is below the screen.
        um.buttonsPannel = new GameObject("ButtonsPanel");
        um.PanelDownPos = new GameObject("PanelDownPos");
        um.PanelDownPos.transform.position = new Vector3(0, -800, 0);
        um.smoothingTime = 0.1f;

        // The shop's 60 spinner entries are the only children of its object.
        var ssm = scene.SSM = Add<SpinnerShopManager>("SpinnerShopManager", null);
        ssm.PPM = scene.PPM;
        ssm.MainSpinnerImage = Add<Image>("MainSpinnerImage", null);
        ssm.LevelFillImage = Add<Image>("LevelFillImage", null);
        ssm.SpinnerButtonImage = new GameObject("SpinnerButtonImage");
        for (int i = 0; i < 60; i++)
        {
            var entry = Add<Button>("Spinner " + i, ssm.transform).transform;
            Add<Transform>("Selected", entry);
            Add<Transform>("Unselected", entry);
            Add<Image>("Sprite", entry).sprite = new Sprite { name = "Spinner sprite " + i };
            var lockImage = Add<Image>("Lock", entry);
            lockImage.gameObject.AddComponent<Button>();
            Add<Transform>("LockIcon", lockImage.transform);
            // The "NEW" label's Animator runs only once the spinner is unlocked in the shop.
            Add<Text>("Label", entry).gameObject.AddComponent<Animator>().enabled = false;
        }

        scene.PM = Add<PluginsManager>("PluginsManager", null);
        scene.PM.UM = um;

        scene.SM = Add<ShopManager>("ShopManager", null);
        scene.SM.UM = um;

        scene.TS = Add<TakeScreenshot>("TakeScreenshot", null);
        scene.TS.SM = scene.SM;

        scene.GPG = Add<TestGPGMenu>("TestGPGMenu", null);
        scene.GPG.PPM = scene.PPM;
        scene.GPG.SC = scene.SC;
        scene.GPG.achiveList = new[] {
            GPGSIds.achievement_be_cool_, GPGSIds.achievement_go_ultra, GPGSIds.achievement_untouchable_,
            GPGSIds.achievement_time_killer, GPGSIds.achievement_game_master, GPGSIds.achievement_crazy_spinner,
            GPGSIds.achievement_magic_spin, GPGSIds.achievement_ace_of_adventure, GPGSIds.achievement_catch_the_fever,
            GPGSIds.achievement_awesome_spinner };

        scene.ShareButton = Add<Button>("ShareButton", null);
        scene.ShareButton.onClick.AddListener(scene.TS.shareScreenshot);
        scene.LeaderboardButton = Add<Button>("LeaderboardButton", null);
        scene.LeaderboardButton.onClick.AddListener(scene.GPG.ShowLeaderBoard);
        scene.AchievementsButton = Add<Button>("AchievementsButton", null);
        scene.AchievementsButton.onClick.AddListener(scene.GPG.ShowAchivements);
        scene.CloseShopButton = Add<Button>("CloseShopButton", null);
        scene.CloseShopButton.onClick.AddListener(um.ChageBtnsToGrey);
        scene.OpenShopButton = Add<Button>("OpenShopButton", null);
        scene.OpenShopButton.onClick.AddListener(um.ChageBtnsToColors);

        return scene;
    }

    /// <summary>A new object under parent holding a T; a Transform asks for the object alone.</summary>
    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    /// <summary>An Image of its own; children 0 and 1 objects, 2 an Image, 3 and 4 Texts.</summary>
    static Button PurchaseButton(string name, Transform parent)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        Add<Transform>("Icon", button.transform);
        Add<Transform>("AdIcon", button.transform);
        Add<Image>("AdImage", button.transform);
        Add<Text>("Title", button.transform);
        Add<Text>("Price", button.transform);
        return button;
    }

    /// <summary>Child 0 holds the arrow Image as its child 1.</summary>
    static Button ShopButton(string name, Transform parent)
    {
        var button = Add<Button>(name, parent);
        var content = Add<Transform>("Content", button.transform);
        Add<Transform>("Icon", content);
        Add<Image>("Arrow", content);
        return button;
    }
}
