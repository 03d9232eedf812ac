/*
 * Boots the client, waits until the loading view gives way to the login panel, and checks that the
 * random-name button fills the name field.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTest : GameTest {
    [Fact]
    public void BootShowsLoadingThenLoginAndRandomNameComesFromTheTable() {
        Host.Boot("127.0.0.1:1");
        StepUntil(() => LoadingView.Instance != null, 10);
        StepUntil(() => loginView.Instance != null && !LoadingView.Instance.gameObject.activeInHierarchy);
        Assert.True(Find("login/loginBtn").activeInHierarchy);
        InputField name = Find("login/InputField").GetComponent<InputField>();
        StandIn.Click(Find("login/randomBtn"));
        Assert.NotEqual("", name.text);
        // The generated name passes if it starts with the prename of any entry in the name table,
        // so text may follow that prefix.
        Assert.Contains(CreatenameModel.instance().getDic().Values, v => name.text.StartsWith(((CreatenameVo)v).prename));
    }
}
