/*
 * Plain value type grouping a float timer, a float degrade value and a Vector2 rumble amount.
 */
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
	public struct RumbleInfo
	{
		public float RumbleTimer;
		public float RumbleDegrade;
		public Vector2 RumbleAmount;
	}
}
