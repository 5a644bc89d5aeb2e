/*
 * Distinguishes fading out from fading in.
 */
namespace HutongGames.PlayMaker.Actions
{
	public enum FadeType { fadeOut, fadeIn }
}
