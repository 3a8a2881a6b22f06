/*
 * Settings screen that runs only in GAMESETTING, showing the gangster count and two sliders and
 * saving all three when closed by its button or Escape. Slider positions are mapped to stored
 * values with fixed offsets and loaded from GameData once per opening, guarded by bUpdate, so the
 * player's dragging is not overwritten every frame.
 */
using UnityEngine;

public class PlayerProperty : MonoBehaviour
{
    public GUITexture closeGUITexture;
    public GUIText znText;
    public UILabel gCount;
    public UISlider znValue;
    public GUITexture addG, reduceG;
    public UISlider sUISlider;
    public GUIText znSentive;
    bool bUpdate = false;

    // Use this for initialization
    void Start()
    {
    }

    void setPlayerPropertyDataToUI()
    {
        if (!bUpdate)
        {
            // Inverse mappings: stored intelligence = slider + 0.3, stored sensitivity = slider *
            // 0.4 + 0.04, so (s * 0.4 + 0.04) * 2.5 - 0.1 returns s.
            znValue.sliderValue = GameData.terroristsIntelligent - 0.3f;
            sUISlider.sliderValue = GameData.sensitivityValue * 2.5f - 0.1f;
            bUpdate = true;
        }
        gCount.text = string.Empty + GameData.gangsterCount;
        // Shown as whole numbers: a slider at 0.5 displays 80 for intelligence and 24 for
        // sensitivity.
        znText.text = GameData.gzn + (int)((znValue.sliderValue + 0.3f) * 100);
        znSentive.text = GameData.sensitivity + (int)((sUISlider.sliderValue * 0.4f + 0.04f) * 100);
    }
    // Update is called once per frame
    void Update()
    {
        if (GameData.gameState != GameState.GAMESETTING)
        {
            return;
        }
        setPlayerPropertyDataToUI();
        if (GameData.hitGuiTexture(closeGUITexture) || (Input.GetKeyDown(KeyCode.Escape)))
        {
            Messenger.Broadcast("buttonClick");
            GameData.gameState = GameState.GAMEMENU;
            Messenger<bool>.Broadcast("showPlayProperty", false);
            GameData.saveGangsterCount(GameData.gangsterCount);
            GameData.saveTerroristsIntelligent(znValue.sliderValue + 0.3f);
            GameData.saveSensitivityValue(sUISlider.sliderValue * 0.4f + 0.04f);
            // Cleared so the next opening reloads the sliders from saved data.
            bUpdate = false;
        }
        else if (GameData.hitGuiTexture(addG))
        {
            Messenger.Broadcast("buttonClick");
            // The click sound plays even when the count is already at its limit.
            if (GameData.gangsterCount >= GameData.gangsterMaxCount)
                return;
            GameData.gangsterCount++;
        }
        else if (GameData.hitGuiTexture(reduceG))
        {
            Messenger.Broadcast("buttonClick");
            if (GameData.gangsterCount <= GameData.gangsterMinCount)
                return;
            GameData.gangsterCount--;
        }
    }
}
