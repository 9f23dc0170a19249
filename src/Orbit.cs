using UnityEngine;

/// <summary>
/// Class encapsulating an orbit, a radius and a GameObject as the orbiting object.
/// </summary>
public class Orbit
{
    private GameObject planet;
    private int radius;
    public bool assigned;

    /// <summary>
    /// Creates an Orbit of radius 'rad' and assigns planet 'newPlanet' to it.
    /// </summary>
    /// <param name="newPlanet">Planet to assign to this Orbit</param>
    /// <param name="rad">Radius of this orbit</param>
    public Orbit(GameObject newPlanet, int rad)
    {
        radius = rad;
        setPlanet(newPlanet);
    }

    public void setRadius(int rad) { radius = rad; }
    public int getRadius() { return radius; }
    public void setPlanet(GameObject newPlanet) {
        if (newPlanet) {
            planet = newPlanet;
            assigned = true;
            planet.transform.position = planet.transform.parent.position + new Vector3(2 + (1 + getRadius()) * 3 , 0, 0);
            planet.GetComponent<PlanetScript>().setOrbitValue(radius);
            planet.GetComponent<PlanetScript>().setParent();
        }
    }
    public void unSetPlanet() { 
        planet = null;
        assigned = false;
    }
    public GameObject getPlanet() { return planet; }
}
