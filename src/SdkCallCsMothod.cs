/// <summary>
/// Native SDK methods called by name (ToString()).
/// </summary>
public enum SdkCallCsMothod {
    callChatSdk
}
