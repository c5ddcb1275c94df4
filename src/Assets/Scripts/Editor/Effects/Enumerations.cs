/*
 * Declares enums for tweak modes, bloom and lens flare options, and water quality, whose values
 * run from Low 0 to High 2.
 */
namespace ZENVOVIK
{
	//shared
	public enum TweakMode34
	{ Basic, Complex }

	//bloom & lensflares
	public enum HDRBloomMode
	{ Auto, On, Off }

	//bloom
    public enum BloomScreenBlendMode
	{ Screen, Add }

	public enum LensflareStyle34
	{ Ghosting = 0, Anamorphic = 1, Combined = 2 }

	public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0
    }
}
