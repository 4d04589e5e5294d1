// Stand-in for Boo's runtime library (Boo.Lang): the one interface that src/ calls through.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
