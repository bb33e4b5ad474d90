using System;

namespace Soltatix.Utils.Attributes.DiService;

/// <summary>
/// Marker attributes read elsewhere to register classes; the generic forms name the abstraction
/// type to register against.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ScopedAttribute : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ScopedAttribute<TAbstraction> : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class TransientAttribute : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class TransientAttribute<TAbstraction> : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class SingletonAttribute : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class SingletonAttribute<TAbstraction> : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class BackgroundServiceAttribute : Attribute;
