/*
 * A menu element that only overrides Update, running the supplied callback on each call.
 */
using System;

namespace PelveVio.Classes.Menu
{
    class UpdateElement : MenuElement
    {
		private Action OnUpdate;

		public UpdateElement(Action OnUpdate)
		{
			this.OnUpdate = OnUpdate;
		}

		public override void Update()
		{
			OnUpdate();
		}
	}
}
