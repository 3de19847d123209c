/*
 * Tests components built on bare GameObjects, with no scene loaded. Scenes.Serialize fills their
 * named fields with hand-made objects. The tests cover sound animation events, the dropdown
 * sample's output text and the phone number validator.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WithoutSceneTests
{
    [Fact]
    public void EachAnimationEventPlaysItsOwnSource()
    {
        string[] sources = { "run", "land", "landingOnHoverboard", "iceaxe", "antenna" };
        string[] events = { "RunSound", "LandingSound", "HoverboardLanding", "IceAxe", "AntennaBroke" };
        // Each event gets a fresh player and fresh sources, so a source started in an earlier pass
        // cannot still report isPlaying.
        for (int i = 0; i < events.Length; i++)
        {
            GameObject player = new GameObject("Player");
            SoundEffects effects = player.AddComponent<SoundEffects>();
            AudioSource[] audio = sources.Select(s => new GameObject(s).AddComponent<AudioSource>()).ToArray();
            for (int j = 0; j < sources.Length; j++)
            {
                Scenes.Serialize(effects, sources[j], audio[j]);
            }
            player.SendMessage(events[i], null);
            // Exactly one source may play: the one at the same index as the event.
            Assert.Equal(new[] { sources[i] }, sources.Where((s, j) => audio[j].isPlaying));
        }
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForASelection()
    {
        DropdownSample sample = new GameObject("Sample").AddComponent<DropdownSample>();
        TextMeshProUGUI text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        TMP_Dropdown plain = new GameObject("Plain").AddComponent<TMP_Dropdown>();
        TMP_Dropdown withPlaceholder = new GameObject("WithPlaceholder").AddComponent<TMP_Dropdown>();
        Scenes.Serialize(sample, "text", text);
        Scenes.Serialize(sample, "dropdownWithoutPlaceholder", plain);
        Scenes.Serialize(sample, "dropdownWithPlaceholder", withPlaceholder);
        plain.value = 2;
        withPlaceholder.value = 1;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);
        // A value of -1 means the placeholder dropdown has no selection, so the sample shows the
        // error text.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }

    [Fact]
    public void PhoneNumberValidatorBuildsTheNumberFromDigitsOnly()
    {
        TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        foreach (char ch in "1234567890")
        {
            // Each digit is returned as accepted while the text is rebuilt into the formatted
            // number. After ten digits, pos is 14, the length of "(123) 456-7890".
            Assert.Equal(ch, validator.Validate(ref text, ref pos, ch));
        }
        Assert.Equal("(123) 456-7890", text);
        Assert.Equal(14, pos);
        // A letter is rejected with character 0.
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'a'));
        // An eleventh digit leaves the complete number unchanged.
        validator.Validate(ref text, ref pos, '1');
        Assert.Equal("(123) 456-7890", text);
    }
}
