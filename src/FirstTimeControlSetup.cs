/*
 * Lets the player cycle through three control types on a first-run screen. Each choice is passed
 * to SettingsManager as soon as it changes. Save then stores a first-setup flag and the chosen
 * type, and loads the cutscene.
 */
using UnityEngine;

public class FirstTimeControlSetup : MonoBehaviour
{
    public tk2dTextMesh labelType;
    public LoadCutscene cutscene;

    /// <summary>
    /// Index into ControlType, kept in 0..2 by wrapping: NextType takes 2 to 0, and PreviousType
    /// takes 0 to 2.
    /// </summary>
    private int _type = 0;

    void Start()
    {
        UpdateType();
    }

    public void NextType()
    {
        _type += 1;

        if (_type > 2)
        {
            _type = 0;
        }

        UpdateType();
    }

    public void PreviousType()
    {
        _type -= 1;

        if (_type < 0)
        {
            _type = 2;
        }

        UpdateType();
    }

    void UpdateType()
    {
        labelType.text = ((ControlType)_type).ToString().ToUpper();
        SettingsManager.Instance.SetControlType((ControlType)_type, false);
    }

    public void Save()
    {
        SD.SaveSetting("firstTimeSetup", true);
        SD.SaveSetting("controlType", _type);

        cutscene.Load();
    }
}
