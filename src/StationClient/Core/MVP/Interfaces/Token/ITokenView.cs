/*
 * Declares the contract of a screen for choosing a crypto container and entering its password. The
 * view raises prompt and password events and exposes the chosen container and the password. It
 * accepts lists of containers and a set-only button lock flag.
 */
using Evvetia.Crypto.Interfaces;
using Evvetia.Common.MVP.Interfaces;
using System;
using System.Collections.Generic;

namespace StationClient.Core.MVP.Interfaces.Token
{
    public interface ITokenView : IView
    {
        #region Public Events

        event Action OnShowPromptCode;

        event Action OnGetPassword;

        #endregion Public Events

        #region Public Properties

        ICspProvider SelectedContainer { get; }

        string Password { get; set; }

        bool LockedButton { set; }

        #endregion Public Properties

        #region Public Methods

        void BindContainers(List<ICspProvider> containers);

        void UpdateContainers(List<ICspProvider> containers);
        
        void StateChange();

        void ShowPromptCode();

        #endregion Public Methods
    }
}
