public sealed partial class SteamIdResolver
{
    /// <summary>
    /// The two id forms; the tests show each resolving to the other.
    /// </summary>
    private enum IdKind
    {
        SteamId,
        CommunityId
    }
}
