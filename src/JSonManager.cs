/*
 * Maps bike state JSON onto C# types through Newtonsoft.Json: JsonObjects holds the top-level
 * "objects" array, and each entry fills one CoreBikeData, with JsonProperty attributes binding the
 * snake_case keys to these properties.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

internal class CoreBikeData
{
    [JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("fullType")]
    public string FullType { get; set; }

    [JsonProperty("brake_back_percentage")]
    public int BrakeBackPercentage { get; set; }

    [JsonProperty("brake_force")]
    public float BrakeForce { get; set; }

    [JsonProperty("brake_front_percentage")]
    public int BrakeFrontPercentage { get; set; }

    [JsonProperty("cadence_rpm")]
    public int CadenceRpm { get; set; }

    [JsonProperty("direction_angle")]
    public float DirectionAngle { get; set; }

    [JsonProperty("force")]
    public float Force { get; set; }

    [JsonProperty("gear_back")]
    public int GearBack { get; set; }

    [JsonProperty("gear_front")]
    public int GearFront { get; set; }

    [JsonProperty("speed")]
    public float Speed { get; set; }

    [JsonProperty("tilt_angle")]
    public float TiltAngle { get; set; }

    [JsonProperty("visual_steering_angle")]
    public float VisualSteeringAngle { get; set; }
}

internal class JsonObjects
{
    /// <summary>
    /// A missing "objects" key leaves this array null, and any absent key leaves its CoreBikeData
    /// property at its default, null or zero.
    /// </summary>
    [JsonProperty("objects")]
    public CoreBikeData[] CoreBikeData { get; set; }
}
