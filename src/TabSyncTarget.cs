/// <summary>
/// Tag type named by the SubclassSelector attributes of the shop's tab methods.
/// </summary>
public class TabSyncTarget {
}
