/*
 * Declares empty marker classes, each implementing IEvent and IStateEvent and carrying no data, so
 * the type alone says where to go; ExitGame, for example, sends the player back with
 * eventDispatcher.Invoke(new GoToMainMenuEvent()).
 */
using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// There is one event per gameboard, one to sixteen. Code refers to these types by name, so
    /// each name must be used exactly as spelled here, including Twele, Thirthteen and Fourthteen.
    /// </summary>
    public class GoToGameboardOneEvent : IEvent, IStateEvent { }
    public class GoToGameboardTwoEvent : IEvent, IStateEvent { }
    public class GoToGameboardThreeEvent : IEvent, IStateEvent { }
    public class GoToGameboardFourEvent : IEvent, IStateEvent { }
    public class GoToGameboardFiveEvent : IEvent, IStateEvent { }
    public class GoToGameboardSixEvent : IEvent, IStateEvent { }
    public class GoToGameboardSevenEvent : IEvent, IStateEvent { }
    public class GoToGameboardEightEvent : IEvent, IStateEvent { }
    public class GoToGameboardNineEvent : IEvent, IStateEvent { }
    public class GoToGameboardTenEvent : IEvent, IStateEvent { }
    public class GoToGameboardElevenEvent : IEvent, IStateEvent { }
    public class GoToGameboardTweleEvent : IEvent, IStateEvent { }
    public class GoToGameboardThirthteenEvent : IEvent, IStateEvent { }
    public class GoToGameboardFourthteenEvent : IEvent, IStateEvent { }
    /// <summary>
    /// This name has a lowercase "to", unlike the names around it.
    /// </summary>
    public class GotoGameboardFifthteenEvent : IEvent, IStateEvent { }
    public class GoToGameboardSixteenEvent : IEvent, IStateEvent { }
    public class GoToMainMenuEvent : IEvent, IStateEvent { }
    public class GoToIAPMenuEvent : IEvent, IStateEvent { }
    public class GoToMoreAppsEvent : IEvent, IStateEvent { }
    public class GoToSettingsMenuEvent : IEvent, IStateEvent { }
}
