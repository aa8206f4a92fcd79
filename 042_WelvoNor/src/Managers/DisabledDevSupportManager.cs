/*
 * Implements the dev-support interface with empty methods, so showing, closing and disposing do
 * nothing.
 */
namespace WelvoNor.Managers {
  using System;
  using WelvoNor.Interfaces;

  internal class DisabledDevSupportManager : IDevSupportManager, IDisposable {
    public void ShowDevSupportWindow() { }

    public void CloseDevSupportWindow() { }

    public void Dispose() { }
  }
}
