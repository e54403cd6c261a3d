/// <summary>
/// Internal interface exposing one read-only flag that each implementer reports.
/// </summary>
interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
