/*
 * Tests the sample scene by driving it through the test host and checking component state found by
 * scene path. Each test first calls Samples, which gives it a new empty scene with fresh data and
 * save folders, builds the samples and starts play. Input is then fed by clicks, typing, axis
 * values or direct property changes. Frames runs 0.1-second frames between steps, and the asserts
 * read the resulting text, colours, positions and active flags.
 */
using GarriVel;
using PointAndClick;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.TestScene;

namespace Tests
{
    public class SampleTests
    {
        /// <summary>
        /// The single startup frame runs before any test reads the scene, so anything the samples
        /// do on that first frame is already visible.
        /// </summary>
        static void Samples()
        {
            Fresh();
            Player.SampleScene.Build();
            Host.Play();
            Frames(1);
        }

        static T Get<T>(string path) => Find(path).GetComponent<T>();

        [Fact]
        public void TheDropdownSampleShowsBothValuesOrTheErrorText()
        {
            Samples();
            Get<TMP_Dropdown>("Canvas/DropdownSample/Dropdown").value = 2;
            Get<TMP_Dropdown>("Canvas/DropdownSample/PlaceholderDropdown").value = 1;
            Click("Canvas/DropdownSample/Button");
            Assert.Equal("Selected values:\n2 - 1", Get<TMP_Text>("Canvas/DropdownSample/Result").text);
            // A value of -1 leaves the placeholder dropdown without a selection. The second click
            // must then replace the earlier "2 - 1" result with the error text.
            Get<TMP_Dropdown>("Canvas/DropdownSample/PlaceholderDropdown").value = -1;
            Click("Canvas/DropdownSample/Button");
            Assert.Equal("Error: Please make a selection", Get<TMP_Text>("Canvas/DropdownSample/Result").text);
        }

        [Fact]
        public void TheValidatorsKeepDigitsAndFormatAPhoneNumber()
        {
            Samples();
            Host.Type(Get<TMP_InputField>("Canvas/DigitInput"), "a1-b2 3");
            Host.Type(Get<TMP_InputField>("Canvas/PhoneInput"), "555x1234567");
            // The digit field keeps only 1, 2 and 3 from "a1-b2 3". The phone field drops the x
            // and formats the remaining ten digits.
            Assert.Equal(("123", "(555) 123-4567"), (Get<TMP_InputField>("Canvas/DigitInput").text, Get<TMP_InputField>("Canvas/PhoneInput").text));
            // 14 is the length of "(555) 123-4567", so the caret ends after the formatted text.
            Assert.Equal(14, Get<TMP_InputField>("Canvas/PhoneInput").caretPosition);
        }

        [Fact]
        public void TheCharacterMovesByItsAxesAndFacesItsWay()
        {
            Samples();
            var character = Find("Character");
            Host.SetAxis("Horizontal", -1);
            Frames(1);
            // One 0.1-second frame at axis -1 moves x by exactly -0.1.
            Assert.Equal(new Vector3(-0.1f, 0, 0), character.transform.position);
            Assert.True(character.GetComponent<SpriteRenderer>().flipX);
            Host.SetAxis("Horizontal", 0);
            Host.SetAxis("Vertical", 1);
            Frames(2);
            Assert.Equal(new Vector3(-0.1f, 0.1f, 0), character.transform.position);
            // A horizontal axis of 0 keeps the last facing, so flipX stays true while moving up.
            Assert.True(character.GetComponent<SpriteRenderer>().flipX);
            Host.SetAxis("Horizontal", 1);
            Frames(1);
            Assert.False(character.GetComponent<SpriteRenderer>().flipX);
        }

        [Fact]
        public void AnObjectIsHiddenWhenItsAnimationEndsOrItHasNone()
        {
            Samples();
            // StillObject has no animation and is already hidden after the startup frame, without
            // logging an exception.
            Assert.False(Find("StillObject").activeSelf);
            Assert.Empty(Host.Exceptions);
            Assert.True(Find("AnimatedObject").activeSelf);
            // Ten 0.1-second frames, one second in all, are enough for the animated object to
            // finish and hide itself.
            Frames(10);
            Assert.False(Find("AnimatedObject").activeSelf);
        }

        [Fact]
        public void ThePanelHidesAndShowsItsOtherPanels()
        {
            Samples();
            Find("Canvas/Panel").SetActive(false);
            Assert.False(Find("Canvas/OtherPanel1").activeSelf || Find("Canvas/OtherPanel2").activeSelf);
            Find("Canvas/Panel").SetActive(true);
            Assert.True(Find("Canvas/OtherPanel1").activeSelf && Find("Canvas/OtherPanel2").activeSelf);
        }

        [Fact]
        public void TheGridGroupNamesItsGridsAndAnObjectGridMarksOnlyAFreeOne()
        {
            Samples();
            var group = Get<MapGridGroup>("Canvas/MapGridGroup");
            Assert.Equal(new[] { ("0", 0), ("1", 1) }, System.Linq.Enumerable.Select(group.mapGrids, g => (g.name, g.GridID)));
            group.GridAlphaSet(0.5f);
            Frames(1);
            // Grid 0 stays red because ObjectGridOverFree marks it. Only the unmarked grid 1 takes
            // the white, half-alpha colour.
            Assert.Equal(Color.red, Get<Image>("Canvas/MapGridGroup/0").color);
            Assert.Equal(new Color(1, 1, 1, 0.5f), Get<Image>("Canvas/MapGridGroup/1").color);
            Assert.Same(group.mapGrids[0], Get<ObjectGrid>("ObjectGridOverFree").CrashGrid);
            Assert.Null(Get<ObjectGrid>("ObjectGridOverHeld").CrashGrid);
            // Deactivating the object grid releases its mark, so after a frame grid 0 shows the
            // same alpha colour as grid 1.
            Get<ObjectGrid>("ObjectGridOverFree").Activate = false;
            Frames(1);
            Assert.Equal(new Color(1, 1, 1, 0.5f), Get<Image>("Canvas/MapGridGroup/0").color);
        }
    }
}
