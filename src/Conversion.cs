/// <summary>
/// A callback type that takes an input and an output of separate types and returns nothing, so any
/// result is written into the output.
/// </summary>
internal delegate void Conversion<InType, OutType>(InType input, OutType output);
