// Stand-in for the java.util.function interfaces of the Java class library that the com library names.
namespace java.util.function
{
	public interface Function
	{
		object apply(object t);
	}

	public interface UnaryOperator : Function
	{
	}

	public interface ToIntFunction
	{
		int applyAsInt(object value);
	}

	public interface ToLongFunction
	{
		long applyAsLong(object value);
	}

	public interface ToDoubleFunction
	{
		double applyAsDouble(object value);
	}

	public interface Predicate
	{
		bool test(object t);
	}

	public interface Consumer
	{
		void accept(object t);
	}
}
