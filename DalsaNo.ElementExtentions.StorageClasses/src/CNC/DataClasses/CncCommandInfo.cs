/*
 * Holds one CNC operation as a mutable record: its kind from the enum, a code string, a dimension,
 * a length and a tolerance, each exposed as a read-write property that stores straight into its
 * backing field.
 */
using System.ComponentModel;


namespace DalsaNo.ElementExtentions.StorageClasses.CNC.DataClasses;

public class CncCommandInfo : INotifyPropertyChanged
{
	private CncCommand command;
	/// <summary>
	/// Starts as an empty string rather than null, so an instance built with the parameterless
	/// constructor still has a usable code.
	/// </summary>
	private string commandCode = "";
	private double commandLength;
	private double dimensionFromStartEnd;
	private double commandTolerance;

	public CncCommandInfo()
	{
	}

	/// <summary>
	/// The dimension argument comes before the length argument, which is not the order of the field
	/// declarations; swapping the two doubles at a call site still compiles.
	/// </summary>
	public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength, double commandTolerance)
	{
		this.command = command;
		this.commandCode = commandCode;
		this.dimensionFromStartEnd = dimensionFromStartEnd;
		this.commandLength = commandLength;
		this.commandTolerance = commandTolerance;
	}

	public event PropertyChangedEventHandler PropertyChanged;

	public CncCommand Command { get => command; set => command = value; }

	public string CommandCode { get => commandCode; set => commandCode = value; }

	public double DimensionFromStartEnd { get => dimensionFromStartEnd; set => dimensionFromStartEnd = value; }

	public double CommandTolerance { get => commandTolerance; set => commandTolerance = value; }

	public double CommandLength { get => commandLength; set => commandLength = value; }
}
