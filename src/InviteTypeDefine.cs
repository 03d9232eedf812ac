/// <summary>
/// Answers to a team invite, sent as is_accept: inviteA refuses, inviteB accepts.
/// </summary>
public enum InviteTypeDefine {
    inviteA = 0,
    inviteB = 1
}
