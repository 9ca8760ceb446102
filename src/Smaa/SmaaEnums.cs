namespace Smaa
{
	/// <summary>
	/// Enum for quality presets. If Custom is used, the GUI will expose more detailed settings.
	/// </summary>
	public enum QualityPreset
	{
		/// <summary>
		/// Fastest, lowest quality setting.
		/// </summary>
		Low,
		/// <summary>
		/// A bit more expensive, a bit better quality result.
		/// </summary>
		Medium,
		/// <summary>
		/// Great compromise between performance and quality.
		/// </summary>
		High,
		/// <summary>
		/// Never use this unless you are struggling with temporal artifacts.
		/// </summary>
		Ultra,
		/// <summary>
		/// Custom quality setting.
		/// </summary>
		Custom
	}

	/// <summary>
	/// Enum to determine debug output.
	/// </summary>
	public enum DebugPass
	{
		/// <summary>
		/// Normal display.
		/// </summary>
		Off,
		/// <summary>
		/// Show edge buffer.
		/// </summary>
		Edges,
		/// <summary>
		/// Show blend buffer.
		/// </summary>
		Weights
	}

	/// <summary>
	/// Enum for edge detection method. Experiment with these until you get good results.
	/// </summary>
	public enum EdgeDetectionMethod
	{
		/// <summary>
		/// Luma-based edge detection. Default, and usually works just fine.
		/// </summary>
		Luma = 1,
		/// <summary>
		/// Color-based edge detection. Slightly more expensive, and not much better.
		/// </summary>
		Color,
		/// <summary>
		/// Depth-based edge detection. Can yield much better results than Luma mode for some content.
		/// </summary>
		Depth
	}
	
	/// <summary>
	/// Enum for HDR mode. Experiment with these until you get good results.
	/// </summary>
	public enum HDRMode
	{
		/// <summary>
		/// Inputs linear light level information based on camera setting.
		/// </summary>
		Auto,
		/// <summary>
		/// Input linear light level.
		/// </summary>
		On,
		/// <summary>
		/// Input gamma-corrected [0, 1) color.
		/// </summary>
		Off
	}
}
