using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StateMachineTest : Booted
{
	class Recorder : State<Referee>
	{
		public readonly List<string> calls;
		readonly string name;

		public Recorder(string name, List<string> calls)
		{
			this.name = name;
			this.calls = calls;
		}

		public override void enter(Referee owner) { calls.Add("enter " + name); }

		public override void exit(Referee owner) { calls.Add("exit " + name); }
	}

	static Referee NewReferee()
	{
		Referee referee = Scenes.Root<Referee>("Referee");
		referee.gameObject.SetActive(true);
		return referee;
	}

	[Fact]
	public void ChangeStateExitsTheOldBeforeEnteringTheNewAndSkipsTheCurrentOne()
	{
		List<string> calls = new List<string>();
		Recorder a = new Recorder("a", calls), b = new Recorder("b", calls);
		Referee referee = NewReferee();
		referee.changeState(a);
		referee.changeState(a);
		referee.changeState(b);
		Assert.Equal(new[] { "enter a", "exit a", "enter b" }, calls);
		Assert.True(referee.isInState(b));
	}

	[Fact]
	public void TimeInStateCountsFromTheChange()
	{
		StateMachine<Referee> machine = NewReferee().stateMachine;
		machine.changeState(new Recorder("a", new List<string>()));
		machine.update(1.5f);
		machine.changeState(new Recorder("b", new List<string>()));
		machine.update(0.25f);
		Assert.Equal(0.25f, machine.timeInState, 3);
	}
}
