using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Base of the command pattern and factory pattern for Unity.
/// </summary>
public abstract class Command {
	public abstract void Execute();
}

/// <summary>
/// Turns the "data" dictionary of one request into a concrete command.
/// </summary>
public abstract class CommandBuilder {
	public abstract Command BuildCommand(IDictionary commandData);
}

/// <summary>
/// Maps a request's "type" string to its builder; types absent from the map yield null rather than
/// an error.
/// </summary>
public class CommandFactory {
    
	/// <summary>
	/// For every command we expect to build, add it here. 
	/// </summary>
    private static readonly Dictionary<string, CommandBuilder> COMMAND_BUILDERS_MAP = new Dictionary<string, CommandBuilder>() {
        { "ForceCommand", new ForceCommandBuilder() },
        { "RotateCommand", new RotateCommandBuilder() },
    };

	/// <summary>
	/// Gets the command specified in the dictionary.
	/// </summary>
	/// <returns>The command.</returns>
	/// <param name="data">Data.</param>
    public static Command GetCommand(IDictionary data) {
        // Returns null for an unknown type, so callers must skip null results.
        CommandInfo commandInfo = ValidateCommandRequest(data);
        return commandInfo == null ? null : commandInfo.BuildCommand();
    }
    
	/// <summary>
	/// Validates the command request and builds the bits needed later, needed to pair 
	/// the right command to the right structure in our COMMAND_BUILDERS_MAP.
	/// </summary>
	/// <returns>The command request.</returns>
	/// <param name="data">Data.</param>
    private static CommandInfo ValidateCommandRequest(IDictionary data) {
        if (data == null) {
            throw new UnityException("Cannot create command from null data.");
        }
        if (!data.Contains("type")) {
            throw new UnityException("Cannot create command without the type specified.");
        }
        if (!data.Contains("data")) {
            throw new UnityException("Cannot create command without parameters specified.");
        }
        
        // Convert.ToString of a null value returns an empty string, which then fails the map
        // lookup and logs a warning.
        string commandName = Convert.ToString(data["type"]);
        if (commandName == null) {
            throw new UnityException("Cannot create command of null type.");
        } else if (!COMMAND_BUILDERS_MAP.ContainsKey(commandName)) {
            Debug.LogWarning("Cannot create command of unknown type.");
            return null;
        }
        
        // A "data" value that is not a dictionary is rejected here, as is a missing one.
        IDictionary commandData = data["data"] as IDictionary;
        if (commandData == null) {
            throw new UnityException("Cannot create command with null parameters.");
        }
        return new CommandInfo(commandName, commandData);
    }

	/// <summary>
	/// Command info used as an intermediary to have all data and arguments from the JSON string payload to the command.
	/// </summary>
    private class CommandInfo {
        public string command;
        public IDictionary commandData;

        public CommandInfo(string command, IDictionary commandData) {
            this.command = command;
            this.commandData = commandData;
        }

        /// <summary>
        /// The type was checked against the map during validation, so this lookup does not miss.
        /// </summary>
        public Command BuildCommand() {
            return COMMAND_BUILDERS_MAP[command].BuildCommand(commandData);
        }
    }
}
