/*
 * Shows one car model, tinted with the chosen colour. The model and colour indices step either way
 * with wraparound, and each step hides every other model.
 */
using UnityEngine;

public class BikeSelectionRoom : MonoBehaviour
{
	public GameObject[] models;
	public Color[] colors;
	private int model;
	private int color;

	void Start()
	{
		ShowModel();
	}

	public void NextModel()
	{
		model = (model + 1) % models.Length;
		ShowModel();
	}

	public void PreviousModel()
	{
		// Adding Length keeps the sum non-negative: stepping back from 0 of 3 gives (0+3-1)%3 = 2.
		model = (model + models.Length - 1) % models.Length;
		ShowModel();
	}

	public void NextColor()
	{
		color = (color + 1) % colors.Length;
		ShowModel();
	}

	public void PreviousColor()
	{
		color = (color + colors.Length - 1) % colors.Length;
		ShowModel();
	}

	private void ShowModel()
	{
		for (int i = 0; i < models.Length; i++)
			models[i].SetActive(i == model);
		models[model].GetComponent<Renderer>().material.color = colors[color];
	}
}
