using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace DimensionC.Support
{
	/// <summary>
	/// An Alarm is a delay timer that triggers an
	/// action at its end
	/// </summary>
	public class Alarm : DelayTime
	{
		/// <summary>
		/// The end function.
		/// </summary>
		private Action endFunction;

		/// <summary>
		/// Gets or sets the end function.
		/// </summary>
		/// <value>
		/// The end function.
		/// </value>
		public Action EndFunction
		{
			get
			{
				return endFunction;
			}
			set
			{
				endFunction = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionC.Support.Alarm"/> class.
		/// </summary>
		/// <param name='duration'>
		/// Duration.
		/// </param>
		/// <param name='endFunction'>
		/// End function.
		/// </param>
		public Alarm (float duration, Action endFunction = null) : base (duration)
		{	
			EndFunction = endFunction;
		}

		/// <Docs>The time interval.</Docs>
		/// <para>Called by the scheduler every frame to add dt to the Scene's existing tick. A virtual function that can be overridden to automatically update a custom Scene. If called, a scheduler must also be configured to call this function.</para>
		/// <summary>
		/// Custom update for the alarm
		/// </summary>
		/// <param name='dt'>
		/// Dt.
		/// </param>
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// Once the delay has finished, EndFunction runs on every later Update while the alarm
			// is still updated.
			if (!IsRunning && EndFunction != null)
			{
				EndFunction ();
			}
		}
	}
}
