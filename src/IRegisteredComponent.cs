/// <summary>
/// Contract whose single method returns a System.Type chosen by each implementer.
/// </summary>
public interface IRegisteredComponent
{
	System.Type GetRegisteredComponentBaseClassType();
}
