/*
 * Tests two message components: a success message that shows two text lines for a set time and
 * then hides, and a message box that Return hides.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessageTests
{
    // C3: a success message shows its two lines for its duration, then hides.
    [Fact]
    public void SuccessMessageShowsForItsDuration()
    {
        Scene.Empty();
        var box = new GameObject("SuccessMessage");
        var message = box.AddComponent<SuccessMessage>();
        message.textUp = new GameObject("Up").AddComponent<Text>();
        message.textDown = new GameObject("Down").AddComponent<Text>();
        Host.Frame();
        Assert.False(box.activeSelf);

        // ShowMessage is called on the type, not on the instance, yet the assertions read the
        // component built above.
        SuccessMessage.ShowMessage("Elevador", "ligado", 1f);
        Host.Frame();
        Assert.True(box.activeSelf);
        Assert.Equal("Elevador", message.textUp.text);
        Assert.Equal("ligado", message.textDown.text);
        // The duration is 1 s: after 0.9 s the box is still shown, and 0.2 s more (1.1 s in all)
        // passes it.
        Host.Seconds(0.9f);
        Assert.True(box.activeSelf);
        Host.Seconds(0.2f);
        Assert.False(box.activeSelf);
    }

    // C3: the message box toggles with Return.
    [Fact]
    public void MessageBoxTogglesWithReturn()
    {
        Scene.Empty();
        var box = new GameObject("MessageBox");
        box.AddComponent<MessageBox>();
        Host.Frame();
        Assert.True(box.activeSelf);

        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.False(box.activeSelf);
    }
}
