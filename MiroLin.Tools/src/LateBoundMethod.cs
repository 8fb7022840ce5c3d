namespace MiroLin.Tools
{
    /// <summary>
    /// Instance method compiled by <see cref="DelegateFactory.Create(System.Reflection.MethodInfo)"/>:
    /// arguments by position, result boxed.
    /// </summary>
    public delegate object LateBoundMethod(object target, object[] arguments);

    /// <summary>
    /// Static method compiled by <see cref="DelegateFactory.CreateStatic"/>.
    /// </summary>
    public delegate object LateBoundMethodStatic(object[] arguments);
}
