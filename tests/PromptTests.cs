/*
 * Checks the HUD panels for picking up and storing, read through named references on each
 * UiElement: labels, key names, and the fill images that track a hold. HoldFill presses a key,
 * samples the fill at 0.2 s, keeps holding until 0.5 s, releases, then lets 0.1 s pass, so the
 * sample shows mid-hold progress and no key is left down for the next step.
 */
using ElleLia.Core.UI.Data;
using ElleLia.Example;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace ElleLia.Tests
{
    /// <summary>
    /// The HUD's pick-up (4) and storage (5) panels, driven by what the player aims at and holds.
    /// </summary>
    public class PromptTests : SceneTest
    {
        /// <summary>
        /// Both helpers read a child by its reference name, so the names must match the panel's
        /// references.
        /// </summary>
        private static string Text(UiElement p_panel, string p_name) => p_panel.GetReference<TextMeshProUGUI>(p_name).text;
        private static float Fill(UiElement p_panel, string p_name) => p_panel.GetReference<Image>(p_name).fillAmount;

        private float HoldFill(string p_key, UiElement p_panel, string p_fill)
        {
            InputSystem.Press(p_key);
            // Sampled at 0.2 s; a value of 0.5 here means a full hold takes 0.4 s.
            ExampleScene.Frames(0.2f);
            float fill = Fill(p_panel, p_fill);
            ExampleScene.Frames(0.3f);
            InputSystem.Release(p_key);
            ExampleScene.Frames(0.1f);
            return fill;
        }

        [Fact]
        public void PickUpFillFollowsTheHoldOnEveryTargetOfAnotherType()
        {
            UiElement panel = _scene.PickUpPanel;
            _scene.Aim(_scene.Stones[0]);
            Assert.True(panel.gameObject.activeSelf);
            // With nothing carried, a hold at the stone leaves the fill at 0.
            Assert.Equal(0f, HoldFill(ExampleScene.InteractKey, panel, "Interaction_Fill"));

            _scene.Aim(_scene.Logs[0]);
            // At the log the panel shows its name, the interact key E and the action.
            Assert.Equal("Log", Text(panel, "Interaction_Label"));
            Assert.Equal("E", Text(panel, "Interaction_Key"));
            Assert.Equal("Pick up", Text(panel, "Interaction_Action"));
            // Here the fill follows the hold, reaching 0.5 at the sample, to three decimals.
            Assert.Equal(0.5f, HoldFill(ExampleScene.InteractKey, panel, "Interaction_Fill"), 3);

            _scene.Aim(_scene.Stones[1]);
            // A new target starts its fill from 0 before any key is pressed.
            Assert.Equal(0f, Fill(panel, "Interaction_Fill"));
            Assert.Equal(0.5f, HoldFill(ExampleScene.InteractKey, panel, "Interaction_Fill"), 3);

            _scene.Aim(null);
            // Aiming at nothing hides the panel.
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void StoragePromptShowsBothInputsAndItsFillsStopOnDisable()
        {
            UiElement panel = _scene.StoragePanel;
            _scene.Aim(_scene.Rack);
            // The storage panel shows both inputs: E to take on the positive side, F to store on
            // the negative side.
            Assert.Equal("Storage rack", Text(panel, "Header"));
            Assert.Equal("Take", Text(panel, "Positive_Text"));
            Assert.Equal("Store", Text(panel, "Negative_Text"));
            Assert.Equal("E", Text(panel, "Positive_Label"));
            Assert.Equal("F", Text(panel, "Negative_Label"));
            // Holding the store key fills the negative side at the same rate.
            Assert.Equal(0.5f, HoldFill(ExampleScene.StoreKey, panel, "Negative_Fill"), 3);

            _scene.Aim(null);
            InputSystem.Press(ExampleScene.InteractKey);
            ExampleScene.Frames(0.1f);
            // With no target the panel is off, and 0.1 s of held interact key leaves the positive
            // fill at 0.
            Assert.Equal(0f, Fill(panel, "Positive_Fill"));

            _scene.Aim(_scene.Rack);
            // Aiming back with the key still down shows 0.25 at once (0.1 s of a 0.4 s hold), then
            // 0.5 after another 0.1 s.
            Assert.Equal(0.25f, Fill(panel, "Positive_Fill"), 3);
            ExampleScene.Frames(0.1f);
            Assert.Equal(0.5f, Fill(panel, "Positive_Fill"), 3);
        }
    }
}
