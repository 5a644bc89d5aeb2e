/*
 * Declares float comparison operators and the two input axes, horizontal and vertical.
 */
namespace BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput
{
    enum FloatComparison
    {
        GreaterThan,
        LessThan,
        EqualTo
    }

    enum InputAxis
    {
        Horizontal,
        Vertical
    }
}
