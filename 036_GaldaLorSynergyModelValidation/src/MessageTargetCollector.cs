namespace GaldaLor.Synergy.Model.Validation
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Reflection;

  /// <summary>
  /// Collects all properties walked when examining an expresion.
  /// </summary>
  public class MessageTargetCollector : IEnumerable<MessageTarget>
  {
    private readonly HashSet<MessageTarget> targets;
    /// <summary>
    /// Remembers the object and property read just before the current step, so a null value can be
    /// reported against the property that produced it.
    /// </summary>
    private MessageTarget lastTarget;

    public MessageTargetCollector()
    {
      this.targets = new HashSet<MessageTarget>();
    }

    /// <summary>
    /// Will return a value when it can.  If it can't, the exception experienced is thrown.
    /// </summary>
    public TReturn GetValue<TOb, TReturn>(TOb startingObject, Expression<Func<TOb, TReturn>> expr) 
    {
      var result = this.GetResult(startingObject, expr);
      if (result.HasValue)
        return result.Value;

      throw result.Exception;
    }

    public TReturn GetValueOrDefault<TOb, TReturn>(TOb startingObject, Expression<Func<TOb, TReturn>> expr) 
    {
      return this.GetResult(startingObject, expr).GetValueOrDefault();
    }

    public TReturn GetValueOrDefault<TOb, TReturn>(TOb startingObject, Expression<Func<TOb, TReturn>> expr, TReturn defaultValue) 
    {
      return this.GetResult(startingObject, expr).GetValueOrDefault(defaultValue);
    }

    /// <summary>
    /// Will return a value when it can.  If it can't, the exception experienced is returned.
    /// </summary>
    public Result<TReturn> GetResult<TOb, TReturn>(TOb startingObject, Expression<Func<TOb, TReturn>> expr) 
    {
      // Targets build up across calls until Clear is called, and lastTarget is shared, so one
      // instance must not evaluate paths from several threads.
      this.lastTarget = null;
      return this.RipWings(startingObject, expr.Body).Cast<TReturn>();
    }

    public void AddTargets(IEnumerable<MessageTarget> newTargets)
    {
      // Duplicates are dropped by the set, using MessageTarget's own equality.
      foreach (var target in newTargets)
        this.targets.Add(target);
    }

    public void Clear()
    {
      this.targets.Clear();
    }

    public class NullReferenceExceptionDuringTargetCollection : NullReferenceException
    {
      public NullReferenceExceptionDuringTargetCollection(string message)
        : base(message)
      { }
    }

    /// <summary>
    /// Unwraps layer after layer of the expression, looking for properties until it finally finds its way to the lowest level.
    /// </summary>
    private Result<object> RipWings(object startingObject, Expression body)
    {
      if (body.NodeType == ExpressionType.MemberAccess)
        return this.RipWings(startingObject, (MemberExpression)body);

      if (body.NodeType == ExpressionType.Parameter)
        return new Result<object>(startingObject);

      // Only chains of property reads ending at the lambda parameter are supported, so method
      // calls, indexers and conversions throw here.
      throw new NotImplementedException(body.NodeType.ToString());
    }

    private Result<object> RipWings(object startingObject, MemberExpression body)
    {
      // The inner part of the path is resolved first, so targets are recorded from the outermost
      // property inward, in reading order.
      var result = this.RipWings(startingObject, body.Expression);

      if (result.HasValue == false)
        return result;

      if (result.Value == null)
      {
        // Example: for x => x.Part.Name where Part is null, lastTarget is (owner, "Part"), so the
        // message reads "Can't return (Owner).Part.Name because Part is null".
        var message = this.lastTarget == null
          ? String.Format("Can't return {0} because the starting object is null", body.Member.Name)
          : String.Format("Can't return ({0}).{1}.{2} because {1} is null", this.lastTarget.TargetObject.GetType().Name, this.lastTarget.TargetPropertyName, body.Member.Name);
        // A null in the middle of the path comes back as a failed result rather than being thrown;
        // GetValue throws it, and the GetValueOrDefault methods return a default instead.
        return new Result<object>(new NullReferenceExceptionDuringTargetCollection(message), this.lastTarget);
      }

      // The target is recorded before the read, so a property whose getter throws is still listed.
      this.lastTarget = new MessageTarget(result.Value, body.Member.Name);
      this.targets.Add(this.lastTarget);

      // Only property access is handled; a field in the path fails this cast.
      var value = ((PropertyInfo)body.Member).GetValue(result.Value, null);
      return new Result<object>(value);
    }

    #region IEnumerable<MessageTarget> Members

    // Just enough interface to allow this to be easily used as I'm developing this code.
    IEnumerator<MessageTarget> IEnumerable<MessageTarget>.GetEnumerator()
    {
      return this.targets.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable)targets).GetEnumerator();
    }

    #endregion

    /// <summary>
    /// Inspired on the similar thing in .Net 4.
    /// </summary>
    public struct Result<T>
    {
      private readonly bool hasValue;
      private readonly T value;
      private readonly Exception exception;
      private readonly MessageTarget position;

      public Result(T value)
      {
        this.value = value;
        this.hasValue = true;
        this.exception = null;
        this.position = null;
      }

      /// <summary>
      /// Dumping the exception into a value type is dangerous, it's mutable.  However, I'm leaning towards throwing it away after use.
      /// Immutability of the exceptions is less important. 
      /// </summary>
      public Result(Exception exception, MessageTarget position)
      {
        this.value = default(T);
        this.hasValue = false;
        this.exception = exception;
        this.position = position;
      }

      /// <summary>
      /// If value does not exist, exception is non-null.
      /// </summary>
      public bool HasValue
      {
        get { return this.hasValue; }
      }

      /// <summary>
      /// If value does not exist, exception is non-null.
      /// </summary>
      public Exception Exception
      {
        get { return this.exception; }
      }

      /// <summary>
      /// If value does not exist, exception is non-null.
      /// </summary>
      public MessageTarget Position
      {
        get { return this.position; }
      }

      public T Value
      {
        get
        {
          if (!hasValue)
            throw new InvalidOperationException("no value present");

          return value;
        }
      }

      /// <summary>
      /// Returns default(T) when there is no value, because the failing constructor stores
      /// default(T).
      /// </summary>
      public T GetValueOrDefault()
      {
        return value;
      }

      public T GetValueOrDefault(T defaultValue)
      {
        if (!hasValue)
          return defaultValue;

        return value;
      }

      public Result<TResult> Cast<TResult>() where TResult : T
      {
        if (this.hasValue)
        {
          // Going through object allows a cast from T to a derived type; a value of the wrong
          // runtime type throws InvalidCastException here.
          TResult convertedValue = (TResult)(object)this.value;
          return new Result<TResult>(convertedValue);
        }

        // A failure keeps its exception and position when it is cast.
        return new Result<TResult>(exception, position);
      }

      #region Hashing
      public override bool Equals(object other)
      {
        // A result without a value equals only null, and a result with a value compares its value
        // with the other object itself, not with another Result.
        if (!hasValue)
          return other == null;

        if (other == null)
          return false;

        return object.Equals(value, other);
      }

      public override int GetHashCode()
      {
        if (!hasValue)
          return 0;

        return value == null ? 0 : value.GetHashCode();
      }

      public override string ToString()
      {
        if (!hasValue)
          return string.Empty;

        return value == null ? string.Empty : value.ToString();
      }

      public static implicit operator Result<T>(T value)
      {
        return new Result<T>(value);
      }

      public static explicit operator T(Result<T> value)
      {
        return value.Value;
      }
      #endregion
    }
  }
}
